using UnityEngine;
using Aquaivy.Core.Webs;


namespace NameSpace_VerificationCode
{
    public class VerificationCode : MonoBehaviour
    {

        // Start is called before the first frame update
        void Start()
        {

            // Posts a fixed phone number and code once at startup; the reply is not parsed.
            string ret = HttpRequestUtils.Post("http://api.example/Login/VerifyCode.aspx", "{\"PhoneNumber\":\"10000000000\",\"Code\":\"1291\"}");
            // Logs the raw reply string exactly as the server returned it.
            Debug.Log("ret  " + ret);

        }



        // Update is called once per frame
        void Update()
        {

        }



    }




}
