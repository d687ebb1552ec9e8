using System;

namespace FaceAccessTool.Model
{
   /// <summary>
   /// An enrolled person as saved to the per-device user file; the photo is stored under the path
   /// built from PeopleNo.
   /// </summary>
   public class PeopleModel
    {
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 播声名
        /// </summary>
        public string playName { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string PeopleNo { get; set; }

        /// <summary>
        /// 身份证号
        /// </summary>
        public string IDNumber { get; set; }

        /// <summary>
        /// 名族
        /// </summary>
        public string Nation { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public string Sex { get; set; }

        /// <summary>
        /// IC卡号
        /// </summary>
        public string CardNo { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string Telephone { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 照片
        /// </summary>
        public string Image { get; set; }

        /// <summary>
        /// 部门名称
        /// </summary>
        public string DepartName { get; set; }

        /// <summary>
        /// 人员类型
        /// </summary>
        public string UserType { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string Status  { get; set; }


        /// <summary>
        /// 截止时间
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 起始时间
        /// </summary>
        public DateTime BeginDate { get; set; }

       
    }
}
