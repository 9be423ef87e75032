using System;
using System.Collections;

namespace SplitTool
{
    /// <summary>
    /// Every member is static, so all forms share one copy for the whole process.
    /// </summary>
    class StaticClass
    {
        private static string m_ContactsAddedType;

        public static string ContactsAddedType
        {
            get { return m_ContactsAddedType; }
            set { m_ContactsAddedType = value; }
        }

        public static string SplitType=string.Empty;
        public static string SourceFileName = string.Empty; //源PST文件
        public static string TargetLocation = string.Empty; //目标PST位置
        public static Int64 SplitFileSize = 0; //根据文件大小分割 
        public static string SelectedFolder = string.Empty; //将根据此文件夹分割，只针对根据文件大小分割
        public static int StartYear=0;   //开始时间
        public static int EndYear=0; //结束时间
        /// <summary>
        /// Null means no cut-off date has been chosen.
        /// </summary>
        public static DateTime? SplitDate = null;  //按日期分割

        /// <summary>
        /// ArrayList holds objects; readers must cast items back.
        /// </summary>
        public static ArrayList arrAllFolders = new ArrayList(); //存放所以文件夹
        public static ArrayList arrNoEmptyFolders = new ArrayList();  //存放非空文件夹
        public static ArrayList arrYear = new ArrayList();  //存所有日期的PST文件名的数
    }
}
