/*
 * Tests the main window by driving it as a user would: a test types a place, presses the accept
 * button and reads back the label and title. A timer polls the open forms to catch any box the
 * click raises, so Ask can return its warning and close it before checks go on.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WeatherBar2;
using Xunit;

public class MainTests
{
    /// <summary>
    /// Types the place and presses Enter; returns the message of the box that came up, if any.
    /// </summary>
    static string Ask(Main main, string place)
    {
        string warning = null;
        using (Timer timer = new Timer { Interval = 200 })
        {
            timer.Tick += delegate
            {
                // The newest open form is the box on top; while it is still the main window
                // nothing has come up, and the next tick looks again.
                Form box = Application.OpenForms[Application.OpenForms.Count - 1];
                if (box != main)
                {
                    // Mono's message box keeps its message in this field.
                    warning = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                    box.Close();
                }
            };
            timer.Start();
            main.Controls.OfType<TextBox>().Single().Text = place;
            ((Button)main.AcceptButton).PerformClick();
        }
        return warning;
    }

    [Fact]
    public void StartOpensTheMainWindow()
    {
        Form shown = null;
        using (Timer timer = new Timer { Interval = 200 })
        {
            timer.Tick += delegate { (shown = Application.OpenForms[0]).Close(); };
            timer.Start();
            typeof(Main).Assembly.EntryPoint.Invoke(null, null);
        }
        Assert.IsType<Main>(shown);
    }

    [Fact]
    public void ShowsTheWeatherOfAPlace()
    {
        using (Main main = new Main())
        {
            main.Show();
            Assert.Null(Ask(main, "Seattle"));
            string[] lines = main.Controls.OfType<Label>().Single().Text.Split('\n');
            Assert.Equal(new[] { "Seattle, WA", "Rain, 48 °F, 9 °C" }, new[] { lines[0], lines[2] });
            Assert.Equal(DateTime.Today.AddDays(3).ToString("ddd") + ": 40-51 °F, Partly Cloudy", lines.Last());
            // There are five lines of current weather plus one per forecast day, so nine lines
            // mean four days, the last being day three.
            Assert.Equal(9, lines.Length);
            Assert.Equal("Seattle, WA: 48 °F, Rain", main.Text);
        }
    }

    [Fact]
    public void WarnsOfAnUnknownPlaceAndShowsNoWeather()
    {
        using (Main main = new Main())
        {
            main.Show();
            Assert.Null(Ask(main, "Miami"));
            // The earlier Miami result must be gone: ShowWeather empties the label and resets the
            // title before any key check returns.
            Assert.EndsWith("Unknown location.", Ask(main, "Miami & Atlantis"));
            Assert.Equal("", main.Controls.OfType<Label>().Single().Text);
            Assert.Equal("WeatherBar 2", main.Text);
        }
    }
}
