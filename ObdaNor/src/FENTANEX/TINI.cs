/*
 * Reads and writes key values in one INI file through the kernel32 profile-string functions. The
 * path is set in the constructor or through FilePath, and every read and write uses it. The
 * Dispose pattern only records that disposal happened.
 */
using System.Runtime.InteropServices;
using System.Text;
using System;

namespace FENTANEX
{
    public class TINI : IDisposable
    {
        #region Ini-API

        ///   <summary>
        ///   写入INI文件
        ///   </summary>
        ///   <param   name="section">INI文件中的段落</param>
        ///   <param   name="key">INI文件中的关键字</param>
        ///   <param   name="val">INI文件中关键字的数值</param>
        ///   <param   name="filePath">INI文件的完整的路径和名称</param>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        ///   <summary>
        ///   读INI文件
        ///   </summary>
        ///   <param   name="section">INI文件中的段落名称</param>
        ///   <param   name="key">INI文件中的关键字</param>
        ///   <param   name="def">无内容时，则返回这个默认值</param>
        ///   <param   name="retVal">INI文件中关键字的数值</param>
        ///   <param   name="size">数值的大小</param>
        ///   <param   name="filePath">INI文件的完整的路径和名称</param>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        #endregion

        public TINI(string path)
        {
            _FilePath = path;
        }
        ~TINI()
        {
            this.Dispose(false);
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        private bool bDisposed = false;
        /// <summary>
        /// The flag makes repeated calls return at once. There is nothing to release, because every
        /// call passes only the path string.
        /// </summary>
        protected virtual void Dispose(bool IsDisposing)
        {
            if (this.bDisposed)
            {
                return;
            }
            this.bDisposed = true;
        }

        #region 私有成员
        private string _FilePath = string.Empty;
        #endregion

        #region 公共属性
        /// <summary>
        /// 设置或获取INI文件路径.
        /// </summary>
        public string FilePath
        {
            get
            {
                // A null path is reported as an empty string. The setter can still store null.
                if (this._FilePath == null)
                {
                    return string.Empty;
                }
                return this._FilePath;
            }
            set
            {
                if (this._FilePath != value)
                {
                    this._FilePath = value;
                }
            }
        }
        #endregion

        #region 公共方法

        #region 写入key值
        /// <summary>
        /// 写入指定的INI文件 
        /// </summary>
        /// <param name="IN_Section">小节</param>
        /// <param name="IN_Key">键名</param>
        /// <param name="IN_Value">键值</param>
        public void setKeyValue(string IN_Section, string IN_Key, string IN_Value)
        {
            // The section, key and value go straight to WritePrivateProfileString, and its return
            // value is discarded.
            WritePrivateProfileString(IN_Section, IN_Key, IN_Value, this._FilePath);
        }
        #endregion

        #region 获取key值
        /// <summary>
        /// 读出INI文件
        /// </summary>
        /// <param name="IN_Section">小节</param>
        /// <param name="IN_Key">键名</param>
        /// <returns>返回指定的键值</returns>
        public string getKeyValue(string IN_Section, string IN_Key)
        {
            // The buffer holds 255 characters and is never enlarged, so longer values come back
            // truncated. A missing key yields "".
            StringBuilder temp = new StringBuilder(255);
            int i = GetPrivateProfileString(IN_Section, IN_Key, "", temp, 255, this._FilePath);
            return temp.ToString();
        }
        /// <summary>
        /// 读出INI文件，并有个键值以防意外存在
        /// </summary>
        /// <param name="Section">小节</param>
        /// <param name="Key">键名</param>
        /// <param name="DefaultValue">预先设置的值</param>
        /// <returns>指定的键值或预设的键值</returns>
        public string getKeyValue(string Section, string Key, string DefaultValue)
        {
            StringBuilder stringBuilder = null;
            try
            {
                int size = 255;
                stringBuilder = new StringBuilder(size);
                int i = GetPrivateProfileString(Section, Key, "", stringBuilder, size, this._FilePath);
                // GetPrivateProfileString returns size - 1 when the value was cut off, so the
                // buffer doubles and the read repeats until it fits: 255, then 510, then 1020.
                while (i >= size - 1)
                {
                    size *= 2;
                    stringBuilder = new StringBuilder(size);
                    i = GetPrivateProfileString(Section, Key, "", stringBuilder, size, this._FilePath);
                }
                // A value that is present but empty cannot be told apart from a missing key, and
                // both return DefaultValue.
                return stringBuilder.Length > 0 ? stringBuilder.ToString() : DefaultValue;
            }
            catch
            {
                // Any exception during the read also falls back to DefaultValue.
                return DefaultValue;
            }
        }
        #endregion

        #endregion
    }
}
