/*
 * Pairs a numeric id with display text for one drop-down option.
 */
namespace FaceAccessTool.Model
{
   public class ComboBoxModel
    {
        public int id { get; set; }
        public string text { get; set; }
    }
}
