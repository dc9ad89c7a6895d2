using System.Security.Cryptography;
using System.Text;

namespace BelraVex
{
    /// <summary>
    /// The md5 of each scene data file as the scene loaded it, for the debug display; it has
    /// values only after a scene load.
    /// </summary>
    public class DebugScnDataMd5
    {
        private StringBuilder mText = new StringBuilder();

        public bool IsInit { get; private set; }

        public void AddData(string name, byte[] bytes)
        {
            if (bytes == null)
            {
                return;
            }
            byte[] hash = MD5.HashData(bytes);
            mText.Append(name).Append(" md5: \n");
            for (int i = 0; i < hash.Length; i++)
            {
                mText.Append(hash[i].ToString("x2"));
            }
            mText.Append('\n');
            IsInit = true;
        }

        public string GetScnDataMd5()
        {
            return mText.ToString();
        }
    }
}
