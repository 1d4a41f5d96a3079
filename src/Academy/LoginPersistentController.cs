/*
 * Keeps the last verify-code response as a JSON file in the persistent data folder, so a later
 * launch can log in without a new code. The file is the only state: Data reads and parses it on
 * every access, HasData is simply Data not being null, SaveData overwrites the file and RemoveData
 * deletes it.
 */
using Aquaivy.Core.Common;
using Newtonsoft.Json;
using System.IO;
using System.Text;
using UnityEngine;
using WebApi.Model;

namespace Renlelor.Academy
{
    public class LoginPersistentController : Singleton<LoginPersistentController>
    {
        private string _path = $"{Application.persistentDataPath}/token.db";

        /// <summary>
        /// Private constructor; callers go through
        /// Singleton&lt;LoginPersistentController&gt;.Instance.
        /// </summary>
        private LoginPersistentController() { }

        public bool HasData => Data != null;

        public VerifyCodeResponseData Data
        {
            get
            {
                if( TryGetPersistentData(out VerifyCodeResponseData data))
                {
                    return data;
                }
                else
                {
                    return null;
                }
            }
        }

        public void SaveData(VerifyCodeResponseData data)
        {
            var json_data = JsonConvert.SerializeObject(data);
            File.WriteAllText(_path, json_data, Encoding.UTF8);
        }

        public void RemoveData()
        {
            if(File.Exists(_path))
            {
                File.Delete(_path);
            }
        }

        private bool TryGetPersistentData(out VerifyCodeResponseData data)
        {
            data = null;

            if (!File.Exists(_path))
            {
                return false;
            }

            var json_data = File.ReadAllText(_path, Encoding.UTF8);
            try
            {
                // Malformed JSON returns false. A file holding JSON null returns true with a null
                // result, which Data still reports as null.
                data = JsonConvert.DeserializeObject<VerifyCodeResponseData>(json_data);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
