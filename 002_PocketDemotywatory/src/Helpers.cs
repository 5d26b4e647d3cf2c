using System;
using System.Drawing;
using System.Net;
using System.IO;
using System.Diagnostics;

namespace PocketDemotywatory
{
    /// <summary>
    /// Klasa pomocnicza.
    /// </summary>
    internal static class Helpers
    {
        /// <summary>
        /// Pobiera obraz z adresu URI.
        /// </summary>
        /// <param name="uri">Adres URI</param>
        /// <returns>Obraz</returns>
        internal static Image ImageFromUri(Uri uri)
        {
            // Returns null when the request cannot be created or sent, or the body cannot be
            // decoded as an image, so callers only need a null check.
            Image image = null;
            HttpWebRequest webRequest;
            try
            {
                webRequest = (HttpWebRequest)WebRequest.Create(uri);
            }
            catch (Exception exception)
            {
                Debug.WriteLine(exception.Message);
                return null;
            }
            HttpWebResponse webResponse;
            try
            {
                webResponse = (HttpWebResponse)webRequest.GetResponse();
            }
            catch (Exception exception)
            {
                Debug.WriteLine(exception.Message);
                return null;
            }
            // Runs only once a response was obtained; a decoding failure is logged and leaves
            // image null.
            try
            {
                using (Stream stream = webResponse.GetResponseStream())
                {
                    // GDI+ reads a bitmap's stream for as long as the bitmap lives, so the
                    // picture is copied off the stream before the stream is closed.
                    using (Bitmap bitmap = new Bitmap(stream))
                        image = new Bitmap(bitmap);
                    stream.Close();
                }
            }
            catch (Exception exception)
            {
                Debug.WriteLine(exception.Message);
            }
            // Reached after both success and decoding failure, so the response is closed on either
            // path.
            webResponse.Close();
            webRequest.Abort();
            webResponse = null;
            webRequest = null;
            return image;
        }
    }
}
