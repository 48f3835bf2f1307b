/*
 * Fetches a weather report for a location as XML over HTTP and flattens it into a string
 * dictionary under fixed key names. Current conditions come from single nodes, and each forecast
 * node adds four keys numbered by its position. Failures are shown to the user in a message box
 * instead of being thrown, so the caller always gets a dictionary back.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace WeatherBar2
{
    class Helper
    {
        /// <summary>
        /// Returns an empty dictionary when the report names a problem. If any step throws, it
        /// returns only the keys added before the failure, so callers should check for the keys
        /// they need.
        /// </summary>
        public static Dictionary<string, string> GetData(string location)
        {
            // Numbers the forecast keys from zero, in document order.
            int days = 0;
            Dictionary<string, string> weather = new Dictionary<string, string>();
            XmlDocument xml = new XmlDocument();
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // Ignoring the DTD lets a response with a doctype load, because the default
                // setting makes the reader throw on one.
                settings.DtdProcessing = DtdProcessing.Ignore;
                // Escaping keeps spaces or ampersands inside the query value; for example, "New
                // York" becomes New%20York.
                using (XmlReader reader = XmlReader.Create(String.Format("http://www.google.com/ig/api?weather={0}", Uri.EscapeDataString(location)), settings))
                    xml.Load(reader);
                // A problem_cause element marks an unknown location.
                if (xml.SelectSingleNode("/xml_api_reply/weather/problem_cause") == null)
                {
                    // A missing node or data attribute throws here, and the catch below reports
                    // it.
                    weather.Add("location", xml.SelectSingleNode("/xml_api_reply/weather/forecast_information/city").Attributes["data"].InnerText);
                    weather.Add("datetime", xml.SelectSingleNode("/xml_api_reply/weather/forecast_information/current_date_time").Attributes["data"].InnerText);
                    weather.Add("unitsys", xml.SelectSingleNode("/xml_api_reply/weather/forecast_information/unit_system").Attributes["data"].InnerText);
                    weather.Add("current_condition", xml.SelectSingleNode("/xml_api_reply/weather/current_conditions/condition").Attributes["data"].InnerText);
                    weather.Add("current_tempf", xml.SelectSingleNode("/xml_api_reply/weather/current_conditions/temp_f").Attributes["data"].InnerText);
                    weather.Add("current_tempc", xml.SelectSingleNode("/xml_api_reply/weather/current_conditions/temp_c").Attributes["data"].InnerText);
                    weather.Add("current_humidity", xml.SelectSingleNode("/xml_api_reply/weather/current_conditions/humidity").Attributes["data"].InnerText);
                    weather.Add("current_wind", xml.SelectSingleNode("/xml_api_reply/weather/current_conditions/wind_condition").Attributes["data"].InnerText);
                    // Three forecast nodes add twelve keys, from forecast_day0_dow through
                    // forecast_day2_condition.
                    foreach (XmlNode node in xml.SelectNodes("/xml_api_reply/weather/forecast_conditions"))
                    {
                        weather.Add(String.Format("forecast_day{0}_dow", days), node.SelectSingleNode("day_of_week").Attributes["data"].InnerText);
                        weather.Add(String.Format("forecast_day{0}_low", days), node.SelectSingleNode("low").Attributes["data"].InnerText);
                        weather.Add(String.Format("forecast_day{0}_high", days), node.SelectSingleNode("high").Attributes["data"].InnerText);
                        weather.Add(String.Format("forecast_day{0}_condition", days), node.SelectSingleNode("condition").Attributes["data"].InnerText);
                        days++;
                    }
                }
                else
                    MessageBox.Show("An error occured while obtaining the weather conditions.\nUnknown location.", "WeatherBar 2", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occured while obtaining weather conditions.\n"+ex.Message, "WeatherBar 2", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return weather;
        }
    }
}
