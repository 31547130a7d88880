/*
 * Checks the menu's news feed, which the boot fetches from the host's web folder. Valid JSON puts
 * its text on the menu and adds a button that opens its link, while broken JSON is only logged.
 */
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class NewsfeedTests : MenuTestBase
    {
        /// <summary>
        /// Writes the JSON at the feed's path under a random temporary folder and returns that
        /// folder.
        /// </summary>
        static string Serve(string json)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "studio.example", "ouyafeed"));
            File.WriteAllText(Path.Combine(folder, "studio.example", "ouyafeed", "news.json"), json);
            return folder;
        }

        void BootServing(string json)
        {
            MenuScene.Start(null, null);
            // The folder is set after Start but before any time passes, while the boot is still in
            // its first scene.
            Host.WebFolder = Serve(json);
            Host.Advance(MenuScene.PreloadWait + 0.2f);
        }

        [Fact]
        public void TheFetchedNewsShowsOnTheMenuAndItsButtonOpensTheLink()
        {
            BootServing("{\"news\":{\"text\":\"Chapter 2 is out\",\"link\":\"http://studio.example/news\"}}");
            Assert.Equal("Chapter 2 is out", GameData.Current.NewsfeedLabel.text);
            Click("NewsfeedButton");
            Assert.Equal(new[] { "http://studio.example/news" }, Host.OpenedUrls);
        }

        [Fact]
        public void BadNewsIsLoggedAndNoNewsShows()
        {
            BootServing("{\"news\":");
            // The log line ends with the raw body, no news button appears, and nothing is reported
            // as an error.
            Assert.Contains(Log, l => l.EndsWith(" {\"news\":"));
            Assert.Null(Find("NewsfeedButton"));
            Assert.Empty(Host.Errors);
        }
    }
}
