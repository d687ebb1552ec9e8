namespace FaceAccessTool.Model
{
    /// <summary>
    /// 枚举模型
    /// </summary>
    public class EnumModel
    {
    }
}
