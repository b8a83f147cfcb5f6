using System.Windows.Forms;

namespace ObdaNor
{
    /// <summary>
    /// 實作Windows對於Display相關的設定功能
    /// </summary>
    public class ChangeResolution
    {
        /// <summary>
        /// 回傳Device目前Display設定的常數
        /// </summary>        
        public const int ENUM_CURRENT_SETTINGS = -1;

        /// <summary>
        /// 設定更新到Registry的常數
        /// </summary>
        public const int CDS_UPDATEREGISTRY = 0x01;

        /// <summary>
        /// 測試設定內容是否正確的常數
        /// </summary>
        public const int CDS_TEST = 0x02;

        /// <summary>
        /// 回傳更改成功的常數
        /// </summary>
        public const int DISP_CHANGE_SUCCESSFUL = 0;
        /// <summary>
        /// 回傳需要重新開始Windows，設定才會生效的常數
        /// </summary>
        public const int DISP_CHANGE_RESTART = 1;
        /// <summary>
        /// 回傳設定更改失敗
        /// </summary>
        public const int DISP_CHANGE_FAILED = -1;

        /// <summary>
        /// ChangeResolution的constructor
        /// </summary>
        public ChangeResolution()
        {
        }
    }
}
