/*
 * Pairs a numeric result with its message text.
 */
namespace FaceAccessTool.Model
{
   public class DeviceLogModel
    {
        public int result { get; set; }

        public string message { get; set; }
    }
}
