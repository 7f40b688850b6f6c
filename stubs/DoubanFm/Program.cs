// Stand-in for douban.fm's playlist service and RalveVik's update server, which can't be had.
// It serves, from the files in data/ under the folder it is started in, read anew on each request:
//   GET /j/mine/playlist?type=n&channel=N  the catalogue's songs of channel N: {"r":0,"song":[...]}
//   GET /media/NAME                        an audio file or a cover that the catalogue names
//   GET /RalveVik/update/AutoUpdater.xml   the version on offer, data/AutoUpdater.xml
// data/catalogue.txt holds one song a line, its columns split by tabs:
//   channel, title, artist, album title, length in seconds, audio file, picture file
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

var app = WebApplication.Create(args);
string data = Path.Combine(app.Environment.ContentRootPath, "data");
var plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

app.MapGet("/j/mine/playlist", (HttpRequest request, string channel) =>
{
    string media = $"{request.Scheme}://{request.Host}/media/";
    var songs = File.ReadAllLines(Path.Combine(data, "catalogue.txt"))
        .Select(line => line.Split('\t'))
        .Where(row => row[0] == channel)
        .Select(row => new { picture = media + row[6], title = row[1], artist = row[2], albumtitle = row[3],
            length = int.Parse(row[4]), url = media + row[5] });
    return Results.Text(JsonSerializer.Serialize(new { r = 0, song = songs }, plain), "application/json", Encoding.UTF8);
});
app.MapGet("/media/{name}", (string name) =>
    Results.File(Path.Combine(data, name), name.EndsWith(".mp3") ? "audio/mpeg" : "image/png"));
app.MapGet("/RalveVik/update/AutoUpdater.xml", () =>
    Results.File(Path.Combine(data, "AutoUpdater.xml"), "text/xml"));

app.Run();
