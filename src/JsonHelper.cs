using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.Serialization.Json;
using System.IO;

using MelviRix.Log;
using MelviRix.Data.Core;

namespace MelviRix.Math
{
    /// <summary>
    /// Json file and data convertor
    /// </summary>
    public class JsonHelper
    {
        /// <summary>
        /// Save json file
        /// </summary>
        /// <typeparam name="T">Type of data class</typeparam>
        /// <param name="filePath">Path of file for saving</param>
        /// <param name="data">Data object</param>
        /// <returns></returns>
        public static bool SaveJson<T>(string filePath, T data)
        {
            // Every failure is logged and reported as false instead of thrown, so callers must
            // check the return value.
            bool bRet = false;
            try
            {
                var serializer = new DataContractJsonSerializer(typeof(T));
                using (MemoryStream mems = new MemoryStream())
                {
                    serializer.WriteObject(mems, data);

                    // The serializer writes UTF-8 bytes, which are turned back into a string here
                    // so that File.WriteAllText can replace any existing file.
                    string json = Encoding.UTF8.GetString(mems.ToArray());
                    File.WriteAllText(filePath, json);

                    bRet = true;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.WriteToLog(EventLogEntryType.Error, string.Format("Error happened in SaveJson(). Detail:{0}", ex.Message));
            }
            return bRet;
        }

        /// <summary>
        /// Load json file
        /// </summary>
        /// <typeparam name="T">Type of data class</typeparam>
        /// <param name="filePath">Path of file for laoding</param>
        /// <param name="setting">Data object</param>
        /// <returns></returns>
        public static bool LoadJson<T>(string filePath, out T setting) where T : new()
        {
            bool bRet = false;
            // The out value starts as a fresh default object, so on a missing file or a parse
            // error the caller gets defaults together with false.
            setting = new T();

            try
            {
                // A missing file is not an error, it only returns false with the default object
                // and writes no log entry.
                if (File.Exists(filePath))
                {
                    string json = File.ReadAllText(filePath);
                    using (MemoryStream mems = new MemoryStream(Encoding.UTF8.GetBytes(json)))
                    {
                        var serializer = new DataContractJsonSerializer(typeof(T));
                        setting = (T)serializer.ReadObject(mems);

                        bRet = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.WriteToLog(EventLogEntryType.Error, string.Format("Error happened in LoadJson(). Detail:{0}", ex.Message));
            }
            return bRet;
        }

        /// <summary>
        /// Convert  from data object to json string
        /// </summary>
        /// <typeparam name="T">Type of data class</typeparam>
        /// <param name="data">Data of object</param>
        /// <param name="jsonStr">Json string</param>
        /// <returns></returns>
        public static bool ObjectToJsonString<T>(T data, out string jsonStr)
        {
            bool bRet = false;
            // On failure the out string stays empty and the return is false.
            jsonStr = "";

            try
            {
                var serializer = new DataContractJsonSerializer(typeof(T));
                using (MemoryStream mems = new MemoryStream())
                {
                    serializer.WriteObject(mems, data);

                    jsonStr = Encoding.UTF8.GetString(mems.ToArray());

                    bRet = true;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.WriteToLog(EventLogEntryType.Error, string.Format("Error happened in ObjectToJsonString(). Detail:{0}", ex.Message));
            }
            return bRet;
        }

        /// <summary>
        /// Convert form jason string to data object
        /// </summary>
        /// <typeparam name="T">Type of data class</typeparam>
        /// <param name="jsonStr">Json string</param>
        /// <param name="data">Data of object</param>
        /// <returns></returns>
        public static bool JsonStringToObject<T>(string jsonStr, out T data) where T : new()
        {
            bool bRet = false;
            // If parsing fails, data keeps the new default object rather than null; a null jsonStr
            // throws inside the try block and is logged the same way.
            data = new T();

            try
            {
                using (MemoryStream mems = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
                {
                    var serializer = new DataContractJsonSerializer(typeof(T));
                    data = (T)serializer.ReadObject(mems);

                    bRet = true;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.WriteToLog(EventLogEntryType.Error, string.Format("Error happened in JsonStringToObject(). Detail:{0}", ex.Message));
            }
            return bRet;
        }
    }
}
