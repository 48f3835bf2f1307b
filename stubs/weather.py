#!/usr/bin/env python3
# Stand-in for the weather feed that Helper.GetData reads, which no longer exists: an HTTP proxy
# on 127.0.0.1 answering it for the places below. Runs its arguments as a command, with HTTP_PROXY here.
import datetime, http.server, os, subprocess, sys, threading, urllib.parse
from xml.sax.saxutils import quoteattr

# city, condition, temp_f, humidity, wind, then (low, high, condition) of four days
PLACES = {
    "seattle": ("Seattle, WA", "Rain", 48, "Humidity: 87%", "Wind: S at 9 mph",
                [(41, 50, "Rain"), (39, 47, "Showers"), (38, 49, "Cloudy"), (40, 51, "Partly Cloudy")]),
    "miami": ("Miami, FL", "Sun & Wind", 79, "Humidity: 65%", "Wind: E at 12 mph",
              [(70, 82, "Sunny"), (71, 83, "Partly Cloudy"), (72, 84, "Thunderstorm"), (69, 80, "Sunny")]),
}


def data(tag, value):
    return "<%s data=%s/>" % (tag, quoteattr(str(value)))


def reply(place):
    if place not in PLACES:
        return '<problem_cause data=""/>'
    city, condition, temp_f, humidity, wind, days = PLACES[place]
    xml = ["<forecast_information>", data("city", city),
           data("current_date_time", datetime.datetime.now().strftime("%Y-%m-%d %H:%M:%S")),
           data("unit_system", "US"), "</forecast_information><current_conditions>",
           data("condition", condition), data("temp_f", temp_f), data("temp_c", round((temp_f - 32) * 5 / 9)),
           data("humidity", humidity), data("wind_condition", wind), "</current_conditions>"]
    for i, (low, high, condition) in enumerate(days):
        xml += ["<forecast_conditions>", data("day_of_week", (datetime.date.today() + datetime.timedelta(i)).strftime("%a")),
                data("low", low), data("high", high), data("condition", condition), "</forecast_conditions>"]
    return "".join(xml)


class Feed(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        if url.netloc != "www.google.com" or url.path != "/ig/api":
            return self.send_error(404)
        place = urllib.parse.parse_qs(url.query).get("weather", [""])[0]
        body = ("<xml_api_reply><weather>%s</weather></xml_api_reply>" % reply(place.strip().lower())).encode()
        self.send_response(200)
        self.end_headers()
        self.wfile.write(body)


server = http.server.ThreadingHTTPServer(("127.0.0.1", 0), Feed)
threading.Thread(target=server.serve_forever, daemon=True).start()
sys.exit(subprocess.call(sys.argv[1:], env=dict(os.environ, HTTP_PROXY="http://127.0.0.1:%d/" % server.server_port)))
