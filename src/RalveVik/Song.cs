/*
 * Carries one song's details as settable properties with no logic of its own; System is imported
 * for the Int64 and Int16 property types.
 */
using System;

namespace RalveVik
{
    class Song
    {
        public string title { get; set; }
        public string album { get; set; }
        public string albumtitle { get; set; }
        public string artist { get; set; }
        public string picture { get; set; }
        public string company { get; set; }
        public string publictime { get; set; }
        public double rating { get; set; }
        public string ssid { get; set; }
        public string url { get; set; }
        public string subtype { get; set; }
        public Int64 sid { get; set; }
        public int aid { get; set; }
        public Int16 like { get; set; }
        /// <summary>
        /// The length is held as text, so any arithmetic needs parsing first.
        /// </summary>
        public string length { get; set; }
    }
}
