using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Xml;

namespace PocketDemotywatory
{
    /// <summary>
    /// Czyta kanał serwisu: strony listy głównej i losowy demotywator.
    /// </summary>
    public class DemotywatoryService
    {
        private const string FeedAddress = "http://demotywatory.pl/feed/";

        /// <summary>
        /// Returns the posters of one page in feed order, an empty list for an empty page, and
        /// null when the fetch or the feed fails.
        /// </summary>
        public List<Demotywator> GetMain(int pageIndex)
        {
            XmlDocument document = Load(FeedAddress + "main/" + pageIndex);
            if (document == null)
                return null;
            List<Demotywator> demotywatory = new List<Demotywator>();
            foreach (XmlElement element in document.DocumentElement.GetElementsByTagName("demotywator"))
            {
                Demotywator demotywator = Read(element);
                if (demotywator == null)
                    return null;
                demotywatory.Add(demotywator);
            }
            return demotywatory;
        }

        /// <summary>
        /// Returns one poster the feed chose at random, or null when the fetch fails.
        /// </summary>
        public Demotywator GetRandom()
        {
            XmlDocument document = Load(FeedAddress + "random");
            if (document == null)
                return null;
            return Read(document.DocumentElement);
        }

        private static XmlDocument Load(string address)
        {
            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(address);
                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                using (Stream stream = webResponse.GetResponseStream())
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(stream);
                    return document;
                }
            }
            catch (Exception exception)
            {
                Debug.WriteLine(exception.Message);
                return null;
            }
        }

        private static Demotywator Read(XmlElement element)
        {
            try
            {
                return new Demotywator
                {
                    Id = Int64.Parse(element["Id"].InnerText, CultureInfo.InvariantCulture),
                    Title = element["Title"].InnerText,
                    PictureBig = new Uri(element["Picture_1000"].InnerText),
                    PictureThumb = new Uri(element["Picture_400"].InnerText)
                };
            }
            catch (Exception exception)
            {
                Debug.WriteLine(exception.Message);
                return null;
            }
        }
    }
}
