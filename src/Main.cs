using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WeatherBar2
{
    /// <summary>
    /// The main window: a place is typed in, and its weather is shown below it and in the title.
    /// </summary>
    class Main : Form
    {
        const string Caption = "WeatherBar 2";
        TextBox place = new TextBox();
        Button show = new Button();
        Label report = new Label();

        public Main()
        {
            Text = Caption;
            show.Text = "Show weather";
            place.Dock = show.Dock = DockStyle.Top;
            report.Dock = DockStyle.Fill;
            report.UseMnemonic = false;
            show.Click += ShowWeather;
            AcceptButton = show;
            // Docking takes the last added control first, so the place box stands at the top.
            Controls.AddRange(new Control[] { report, show, place });
        }

        /// <summary>
        /// Shows the weather of the typed place; a place without current weather shows none.
        /// </summary>
        void ShowWeather(object sender, EventArgs e)
        {
            Dictionary<string, string> weather = Helper.GetData(place.Text);
            report.Text = "";
            Text = Caption;
            foreach (string key in new string[] { "location", "datetime", "unitsys", "current_condition", "current_tempf", "current_tempc", "current_humidity", "current_wind" })
                if (!weather.ContainsKey(key))
                    return;
            string unit = weather["unitsys"] == "SI" ? "°C" : "°F";
            report.Text = String.Format("{0}\n{1}\n{2}, {3} °F, {4} °C\n{5}\n{6}", weather["location"], weather["datetime"], weather["current_condition"], weather["current_tempf"], weather["current_tempc"], weather["current_humidity"], weather["current_wind"]);
            for (int day = 0; weather.ContainsKey(String.Format("forecast_day{0}_condition", day)); day++)
            {
                string key = String.Format("forecast_day{0}_", day);
                report.Text += String.Format("\n{0}: {1}-{2} {3}, {4}", weather[key + "dow"], weather[key + "low"], weather[key + "high"], unit, weather[key + "condition"]);
            }
            Text = String.Format("{0}: {1} °F, {2}", weather["location"], weather["current_tempf"], weather["current_condition"]);
        }
    }
}
