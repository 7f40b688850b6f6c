namespace RalveVik
{
    public class Song
    {
        public string title;
        public string artist;
        public string albumtitle;
        public string length;
        public string picture;
        public string url;
    }
}
