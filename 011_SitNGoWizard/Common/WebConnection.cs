using System.IO;
using System.Net;
using System.Text;

namespace SitNGoWizard.General
{
    public static class WebConnection
    {
        /// <summary>
        /// POSTs the text to the url and returns the answer; network errors reach the caller.
        /// </summary>
        public static string PostWebRequest(string url, string post)
        {
            byte[] data = Encoding.UTF8.GetBytes(post);
            WebRequest request = WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
