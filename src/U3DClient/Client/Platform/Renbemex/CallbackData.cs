/*
 * Holds a platform callback result: res 0 means success, and the default -1 marks a web request
 * error, with a message and JSON payload.
 */
using UnityEngine;
using LitJson;

namespace Renbemex
{
    public class CallbackData
    {
        public int res = -1;
        public string errMsg = string.Empty;
        public JsonData data;
        
        public bool Success
        {
            get
            {
                return res == 0 ; 
            }
        }

        public bool WWWError
        {
            get
            {
                return res == -1 ; 
            }
        }
    }
}
