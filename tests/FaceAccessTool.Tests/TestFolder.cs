using FaceAccessTool.Helper;
using FaceAccessTool.Model;
using System;
using System.IO;
using Xunit;

// The tasks keep static state and every path is built from the current folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FaceAccessTool.Tests
{
    /// <summary>
    /// Makes a new empty folder the current one and lists the given devices in its Json/device.json.
    /// </summary>
    public static class TestFolder
    {
        public static void Use(params DeviceModel[] devices)
        {
            string folder = Path.Combine(Path.GetTempPath(), "FaceAccessTool.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
            FileHelper.WriteJson(devices, CommonModel.DeviceJsonFilePath);
        }
    }
}
