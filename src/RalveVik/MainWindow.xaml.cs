/*
 * Runs a streaming radio player window. On construction it compares the installed version with a
 * freshly downloaded update descriptor and hands off to Update.exe when a newer one exists.
 * Otherwise it wires up a BackgroundWorker, the media player, a progress timer and a tray icon.
 * The worker's Start fetches a channel playlist over HTTP and regex-parses it into lst on a
 * background thread, then ProgressChanged starts the first song on the UI thread. Next walks
 * through lst as each track ends and refetches when it runs out. The static channelurl, count and
 * total are shared by all these handlers, and each channel button resets count and channelurl
 * before restarting the worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using System.Threading;
using System.Windows.Threading;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Windows.Shell;
using System.Windows.Forms;
using Microsoft.Win32;

namespace RalveVik
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Handed to each request made by GetData.
        /// </summary>
        private CookieContainer cookiecontainer;
        /// <summary>
        /// Moves the playback bar every 100 ms; BufferEnd is the only place that starts it, so the
        /// bar moves only after the player reports buffering ended.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer timer;
        /// <summary>
        /// Tray icon: a left click shows the window again, and its single menu item closes the app.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notify;

        public MainWindow()
        {
            InitializeComponent();
            // Version of the running install, read by UpdateDate from the startup folder and
            // compared below with the downloaded one.
            double CurrentVersion = UpdateDate.GetVersion(System.Windows.Forms.Application.StartupPath);
            // GetData returns an empty string when the request fails, so the descriptor written
            // below can be empty.
            string VersionDate = GetData("http://updates.example/RalveVik/update/AutoUpdater.xml", Encoding.UTF8);
            string path = System.Windows.Forms.Application.StartupPath + "\\cookies\\AutoUpdater.xml";
            Directory.CreateDirectory(System.Windows.Forms.Application.StartupPath + "\\cookies");
            // FileMode.Create overwrites any descriptor left by an earlier launch, so GetVersion
            // below reads the copy just downloaded.
            FileStream fs=new FileStream(path,FileMode.Create);
            StreamWriter sw = new StreamWriter(fs,Encoding.UTF8);
            sw.WriteLine(VersionDate);
            sw.Close();
            fs.Close();
            // Reads the downloaded descriptor from the cookies folder; a result of 0 is treated as
            // no usable version and skips the update path.
            double UpdateVersion = UpdateDate.GetVersion(System.Windows.Forms.Application.StartupPath+"\\cookies");
            if(UpdateVersion!=0)
            {
                if (CurrentVersion < UpdateVersion)
                {
                    System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath + "\\Update.exe");
                    // Close is queued on the dispatcher so it runs after construction finishes;
                    // the return skips all player and tray setup.
                    Dispatcher.BeginInvoke(new Action(base.Close));
                    return;
                }
            }
            // Progress reporting carries the parsed song count to ProgressChanged, and
            // cancellation lets a channel switch abort a fetch in progress.
            bg.WorkerReportsProgress = true;
            bg.WorkerSupportsCancellation = true;
            bg.DoWork += new DoWorkEventHandler(Start);
            bg.ProgressChanged += new ProgressChangedEventHandler(this.ProgressChanged);
            bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Completed);
            // The first fetch uses the default channelurl, whose matching label Window_Loaded
            // sets.
            bg.RunWorkerAsync();
            // MediaEnded drives continuous play through Next; the buffering events pause and
            // resume the progress timer.
            Player.MediaEnded += new RoutedEventHandler(Next);
            Player.BufferingStarted += new RoutedEventHandler(BufferStart);
            Player.BufferingEnded += new RoutedEventHandler(BufferEnd);
            timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(100);
            timer.Tick += new EventHandler(timer_tick);
            notify = new System.Windows.Forms.NotifyIcon();
            notify.Icon = System.Drawing.SystemIcons.Application;
            notify.Text = "RalveVik";
            notify.Visible = true;
            notify.MouseClick += new System.Windows.Forms.MouseEventHandler(ShowBody);
            // The tray's only menu entry routes to Exit_Click, which hides the icon before
            // closing.
            notify.ContextMenu = new System.Windows.Forms.ContextMenu(new System.Windows.Forms.MenuItem[] { new System.Windows.Forms.MenuItem("退出", new EventHandler(Exit_Click)) });
        }
        

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, hence the check.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                base.DragMove();
            }
        }

        private void Min(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        private void Exit(object sender, RoutedEventArgs e)
        {
 
            base.Close();
        }

        private void Exit_Click(object sender, EventArgs e)
        {
            // Hiding the icon first keeps it from lingering in the tray after the window closes.
            notify.Visible = false;
            base.Close();
        }

        private void ShowBody(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Show makes a hidden window visible again but leaves a minimized window
                // minimized.
                this.Show();
            }
        }

        private void Begin(object sender, RoutedEventArgs e)
        {

            // The pause checkbox decides whether this click pauses or resumes, so its state must
            // already reflect the user's choice when this handler runs.
            if (CheckBoxPause.IsChecked == true)
                Player.Pause();
            else
                Player.Play();
        }


        //以下数据由网络加载只处理//


        //窗口加载时初始化频道名称
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Matches the default channelurl, so the label is correct before any channel button is
            // pressed.
            Genre.Text = "日语";
        }
        //从指定的URl加载数据，指定的编码格式//
        public string GetData(string url,Encoding encoder)
        {
            // Called both from the update check on the UI thread and from Start on the worker
            // thread; the same headers are sent in both cases.
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            HttpWebResponse response;
            request.Accept = "image/jpeg, application/x-ms-application, image/gif, application/xaml+xml, image/pjpeg, application/x-ms-xbap, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, */*";
            request.CookieContainer = cookiecontainer;
            request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.1; Trident/5.0; SLCC2; .NET CLR 2.0.50727; .NET CLR 3.5.30729; .NET CLR 3.0.30729; Media Center PC 6.0; .NET4.0C; .NET4.0E)";
            request.ContentType = "application/x-www-form-urlencoded";
            try
            {
                // HttpWebRequest throws WebException for timeouts and non-success status codes
                // alike, so every failure lands in the catch.
                response = (HttpWebResponse)request.GetResponse();
            }
            catch
            {
                // Dispatcher.Invoke marshals the label change to the UI thread, which is needed
                // because Start calls this method from the worker thread.
                Dispatcher.Invoke(new Action(() => Genre.Text = "网络超时，请重新连接。"));
                // Callers get an empty string instead of an exception: Start then finds no songs
                // and reports 0, and the update check writes an empty descriptor.
                return "";
            }
            Stream responseStream=response.GetResponseStream();
            StreamReader streamReader=new StreamReader(responseStream,encoder);
            // Decoded with the caller's encoding; every caller here passes UTF-8.
            string content=streamReader.ReadToEnd();
            responseStream.Close();
            return content;
        }


        //播放完毕以后连续播放下一首//
        private void Next(object sender, RoutedEventArgs e)
        {
            // While a fetch is running, lst is being rebuilt on the worker thread, so no track is
            // read from it.
            if (bg.IsBusy)
                return;
            // count points at the next song to play, because this branch and ProgressChanged both
            // increment it after showing a song. For example, with total 5, count is 5 after the
            // fifth song ends, and the else branch refetches.
            if (count < total)
            {
                Title.Text = lst[count].title;
                Singer.Text = lst[count].artist;
                Album.Text = lst[count].albumtitle;
                MusicPlay(lst[count].url);
                // The cover loads from the picture URL that Start rewrote.
                BitmapImage logo = new BitmapImage(new System.Uri(lst[count].picture));
                AlbumPic.ImageSource = logo;
                // length becomes the bar maximum, which timer_tick fills from
                // Player.Position.TotalSeconds, so it is treated as seconds.
                progress.Maximum = double.Parse(lst[count].length);
                count++;
            }
            else if (Title.Text != "豆瓣FM")
            {
                // A refetch happens only once a song has replaced the title's initial placeholder
                // text; the list is emptied and count reset before the worker refills it.
                count = 0;
                lst.RemoveRange(0, lst.Count);
                bg.RunWorkerAsync();
            }
        }

        //分析获得的JSON数据，生成播放列表//
        private BackgroundWorker bg = new BackgroundWorker();
        /// <summary>
        /// Playlist for the current channel; Start writes it on the worker thread, and the UI
        /// handlers read it after ProgressChanged.
        /// </summary>
        private List<Song> lst = new List<Song>();
        /// <summary>
        /// Runs on the worker thread for each RunWorkerAsync. It downloads the current channelurl,
        /// cuts the JSON into per-song chunks with regexes, fills lst and total, then reports total
        /// so ProgressChanged can start playback.
        /// </summary>
        public void Start(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Clearing first keeps a channel switch or refetch from mixing songs from two fetches.
            lst.RemoveRange(0, lst.Count);
            BackgroundWorker worker=sender as BackgroundWorker;
            string json = this.GetData(channelurl, Encoding.UTF8);
            // Cancellation is checked only once, after the download. A channel switch made during
            // the request lands here, and Completed then restarts the worker with the new
            // channelurl.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            // Each match runs from a "picture" key up to, but not including, the next closing
            // brace, so one match covers roughly one song object; fields of that object outside
            // this span are not seen.
            string songpattern = "\"picture\":([^}])+";
            Regex songRegex = new Regex(songpattern);
            MatchCollection songs = songRegex.Matches(json);
            foreach (Match s in songs)
            {
                Song song = new Song();
                // Each field uses a lookbehind on its key and takes characters up to the next
                // quote; a missing key yields an empty string rather than an error.
                song.title = new Regex("(?<=\"title\":\")[^\"]+").Match(s.Value).Value;
                song.artist = new Regex("(?<=\"artist\":\")[^\"]+").Match(s.Value).Value;
                song.albumtitle = new Regex("(?<=\"albumtitle\":\")[^\"]+").Match(s.Value).Value;
                // length is the only numeric field and is captured as bare digits; for example,
                // "length":245 gives "245".
                song.length = new Regex("(?<=\"length\":)[0-9]+").Match(s.Value).Value;
                // Removing backslashes undoes escaped slashes, so "a\/b" becomes "a/b"; "mpic" in
                // the result is then replaced with "lpic".
                song.picture = new Regex("(?<=\"picture\":\")[^\"]+").Match(s.Value).Value.Replace("\\", "").Replace("mpic", "lpic");
                song.url = new Regex("(?<=\"url\":\")[^\"]+").Match(s.Value).Value.Replace("\\", "");
                lst.Add(song);
            }
            // total is set only after the list is complete, so the bound Next checks never exceeds
            // lst.Count.
            total = lst.Count;
            // With no matches, for example after a failed request, this reports 0 and
            // ProgressChanged shows nothing.
            worker.ReportProgress(total);
        }

        //切换频道时取消的加载，按新频道重新开始//
        private void Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after a channel switch has cancelled a fetch; restarting here
            // picks up the channelurl the button already stored.
            if (e.Cancelled)
                bg.RunWorkerAsync();
        }

        //显示正在播放音乐的信息方法//
        private void ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // ProgressPercentage carries the song count reported by Start, not a percentage; 0
            // means an empty playlist.
            if(e.ProgressPercentage>0)
            {
                // Every path that starts a fetch sets count to 0 first, so this shows the first
                // song of the new list.
                Title.Text = lst[count].title;
                Singer.Text = lst[count].artist;
                Album.Text = lst[count].albumtitle;
                MusicPlay(lst[count].url);
                BitmapImage logo = new BitmapImage(new System.Uri(lst[count].picture));
                AlbumPic.ImageSource = logo;
                progress.Maximum = double.Parse(lst[count].length);
                count++;
            }

        }

        //播放以获得的URl
        public void MusicPlay(String url)
        {
            // Setting Source and calling Play starts streaming at once; the player then raises the
            // buffering events.
            Player.Source = new Uri(url);
            Player.Play();
        }
        //缓冲开始//
        public void BufferStart(object sender, RoutedEventArgs e)
        {
            State.Text = "缓冲中...";
            // Freezes the bar while buffering; BufferEnd restarts it.
            timer.Stop();
        }
        //缓冲结束//
        public void BufferEnd(object sender, RoutedEventArgs e)
        {
            State.Text ="";
            timer.Start();

        }
        //进度条进度变化//
        private void timer_tick(object sender, EventArgs e)
        {
            // The value is in seconds, matching the Maximum set from the song's length.
            progress.Value = Player.Position.TotalSeconds;
        }
        //系统按钮淡入淡出动画//
        private void SysControl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Fades the system buttons from almost invisible to opaque over half a second;
            // MouseLeave fades them back to 0.
            System.Windows.Media.Animation.DoubleAnimation db1 = new System.Windows.Media.Animation.DoubleAnimation(0.01, 1, new System.Windows.Duration(TimeSpan.FromSeconds(0.5)));
            SysControl.BeginAnimation(OpacityProperty, db1);
        }

        private void SysControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            System.Windows.Media.Animation.DoubleAnimation db1 = new System.Windows.Media.Animation.DoubleAnimation(1, 0, new System.Windows.Duration(TimeSpan.FromSeconds(0.5)));
            SysControl.BeginAnimation(OpacityProperty, db1);
        }

        //下载按钮的实现//
        private void Download_Click_1(object sender, RoutedEventArgs e)
        {
            // count is 0 before the first song starts, so there is no current song to save.
            if (count == 0)
                return;
            Microsoft.Win32.SaveFileDialog save = new Microsoft.Win32.SaveFileDialog();
            save.Title = "RalveVik 下载";
            save.Filter = "MP3 Files|*.mp3";
            // count was advanced after the current song was shown, so count - 1 indexes the song
            // now playing; the default file name is title-artist.
            save.FileName = lst[count - 1].title + "-" + lst[count - 1].artist;
            bool? save_result = save.ShowDialog();
            if (save_result == true)
            {
                HttpWebRequest request = WebRequest.Create(lst[count - 1].url) as HttpWebRequest;
                request.UserAgent = "Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; Trident/5.0)";
                request.Credentials = System.Net.CredentialCache.DefaultCredentials;
                request.Headers.Set("Pragma", "no-cache");
                request.Timeout = 30000;
                request.Referer = lst[count - 1].url;
                // The download runs synchronously on the UI thread.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                long Length = response.ContentLength;
                // ContentLength becomes the bar maximum, so Value can be set directly to the
                // number of bytes written.
                DownProgress.Maximum = (int)Length;
                Stream input = response.GetResponseStream();
                Stream output = new FileStream(save.FileName, FileMode.Create);
                long size = 0;
                // Copies in 1024-byte chunks and updates the bar after each one.
                byte[] data = new byte[1024];
                int readSize = input.Read(data, 0, data.Length);
                while (readSize > 0)
                {
                    size += readSize;
                    // DoEvents lets pending window messages run between chunks so the window keeps
                    // responding during the loop.
                    System.Windows.Forms.Application.DoEvents();
                    output.Write(data, 0, readSize);
                    DownProgress.Value = (int)size;
                    readSize = input.Read(data, 0, data.Length);
                }
                // Resets the bar once the copy has finished.
                DownProgress.Value = 0;
                output.Close();
                input.Close();

            }
        }

        //左侧菜单//
        private void Settings(object sender, RoutedEventArgs e)
        {
            // Fades the left panel in and enables it so its channel buttons accept clicks;
            // UnSettings reverses both.
            System.Windows.Media.Animation.DoubleAnimation db1 = new System.Windows.Media.Animation.DoubleAnimation(0, 1, new System.Windows.Duration(TimeSpan.FromSeconds(0.5)));
            LeftPanel.BeginAnimation(OpacityProperty, db1);
            LeftPanel.IsEnabled = true;
        }
        private void UnSettings(object sender, RoutedEventArgs e)
        {
            System.Windows.Media.Animation.DoubleAnimation db1 = new System.Windows.Media.Animation.DoubleAnimation(1, 0, new System.Windows.Duration(TimeSpan.FromSeconds(0.5)));
            LeftPanel.BeginAnimation(OpacityProperty, db1);
            LeftPanel.IsEnabled = false;
        }

        //各个频道的切换//
        private static string channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=17";
        /// <summary>
        /// Index of the next song in lst to play. Like total and channelurl it is static, so it is
        /// shared by every instance of the window.
        /// </summary>
        private static int count = 0;
        /// <summary>
        /// Number of songs from the last completed fetch; it bounds count in Next.
        /// </summary>
        private static int total = 0;
        /// <summary>
        /// Every channel button follows the same steps with its own label and channel id: reset
        /// count, stop playback, cancel any running fetch, store the new channelurl, and start the
        /// worker if it is idle. If the worker is still busy, Completed restarts it once the
        /// cancellation goes through.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Genre.Text = "华语";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            // Removing and re-adding Start leaves exactly one DoWork subscription, because
            // delegates to the same method on the same instance compare equal.
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=1";
            bg.DoWork += new DoWorkEventHandler(Start);
            // RunWorkerAsync throws while the worker is busy, so a busy worker is left for
            // Completed to restart.
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            Genre.Text = "欧美";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=2";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            Genre.Text = "八零";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=4";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            Genre.Text = "轻音乐";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=9";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            Genre.Text = "新歌";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=61";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            Genre.Text = "粤语";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=6";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_7(object sender, RoutedEventArgs e)
        {
            Genre.Text = "咖啡";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=32";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_8(object sender, RoutedEventArgs e)
        {
            Genre.Text = "九零";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=5";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_9(object sender, RoutedEventArgs e)
        {
            Genre.Text = "民谣";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=8";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_10(object sender, RoutedEventArgs e)
        {
            Genre.Text = "古典";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=27";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_11(object sender, RoutedEventArgs e)
        {
            Genre.Text = "R&B";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=16";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_12(object sender, RoutedEventArgs e)
        {
            Genre.Text = "女声";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=20";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_13(object sender, RoutedEventArgs e)
        {
            // This label and channel repeat the defaults set by channelurl and Window_Loaded.
            Genre.Text = "日语";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=17";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_14(object sender, RoutedEventArgs e)
        {
            Genre.Text = "韩语";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=18";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_15(object sender, RoutedEventArgs e)
        {
            Genre.Text = "爵士";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=13";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_16(object sender, RoutedEventArgs e)
        {
            Genre.Text = "电影原声";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=10";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_17(object sender, RoutedEventArgs e)
        {
            Genre.Text = "法语";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=22";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_18(object sender, RoutedEventArgs e)
        {
            Genre.Text = "七零";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=3";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_19(object sender, RoutedEventArgs e)
        {
            Genre.Text = "动漫";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=28";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_20(object sender, RoutedEventArgs e)
        {
            Genre.Text = "摇滚";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=7";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_21(object sender, RoutedEventArgs e)
        {
            Genre.Text = "说唱";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=15";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_22(object sender, RoutedEventArgs e)
        {
            Genre.Text = "豆瓣音乐人";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=26";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        private void Button_Click_23(object sender, RoutedEventArgs e)
        {
            Genre.Text = "电子";
            count = 0;
            Player.Stop();
            bg.CancelAsync();
            bg.DoWork -= new DoWorkEventHandler(Start);
            channelurl = "http://douban.fm/j/mine/playlist?type=n&channel=14";
            bg.DoWork += new DoWorkEventHandler(Start);
            if (!bg.IsBusy)
                bg.RunWorkerAsync();
        }

        

        private void Update_Click_1(object sender, RoutedEventArgs e)
        {
            // Same check as the constructor, but it reports the result in UpdateState instead of
            // launching the updater straight away.
            double CurrentVersion = UpdateDate.GetVersion(System.Windows.Forms.Application.StartupPath);
            string VersionDate = GetData("http://updates.example/RalveVik/update/AutoUpdater.xml", Encoding.UTF8);
            string path = System.Windows.Forms.Application.StartupPath + "\\cookies\\AutoUpdater.xml";
            Directory.CreateDirectory(System.Windows.Forms.Application.StartupPath + "\\cookies");
            FileStream fs = new FileStream(path, FileMode.Create);
            StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
            sw.WriteLine(VersionDate);
            sw.Close();
            fs.Close();
            double UpdateVersion = UpdateDate.GetVersion(System.Windows.Forms.Application.StartupPath + "\\cookies");
            // A 0 from GetVersion, as after a failed download, leaves the panel unchanged.
            if (UpdateVersion != 0)
            {
                // When the installed version is equal or newer, only the status text fades in.
                if(CurrentVersion>=UpdateVersion)
                {
                    System.Windows.Media.Animation.DoubleAnimation db = new System.Windows.Media.Animation.DoubleAnimation(0, 1, new System.Windows.Duration(TimeSpan.FromSeconds(0.5)));
                    UpdateState.BeginAnimation(OpacityProperty, db);
                    UpdateState.Text = "看来Brivitor最近确实比较Lazy，还没更新哦。";
                }
                else
                {
                    System.Windows.Media.Animation.DoubleAnimation db = new System.Windows.Media.Animation.DoubleAnimation(0, 1, new System.Windows.Duration(TimeSpan.FromSeconds(0.5)));
                    UpdateState.BeginAnimation(OpacityProperty, db);
                    Yes.BeginAnimation(OpacityProperty, db);
                    No.BeginAnimation(OpacityProperty, db);
                    UpdateState.Text = "哇，新版本出现了，是否更新？";
                    Yes.IsEnabled = true;
                    // Opacity is also set locally, but the fade animation takes precedence while
                    // it holds its final value; IsEnabled makes Yes and No clickable at once.
                    Yes.Opacity = 1;
                    No.IsEnabled = true;
                    No.Opacity = 1;
                }
            }
        }

        private void No_Click_1(object sender, RoutedEventArgs e)
        {
            Yes.IsEnabled = false;
            Yes.Opacity = 0;
            No.IsEnabled = false;
            No.Opacity = 0;
            // The 1-to-0 fade holds at 0 when it finishes, so the text and buttons stay hidden.
            System.Windows.Media.Animation.DoubleAnimation db = new System.Windows.Media.Animation.DoubleAnimation(1, 0, new System.Windows.Duration(TimeSpan.FromSeconds(0.5)));
            UpdateState.BeginAnimation(OpacityProperty, db);
            Yes.BeginAnimation(OpacityProperty, db);
            No.BeginAnimation(OpacityProperty, db);
            UpdateState.Text = "";
        }

        private void Yes_Click_1(object sender, RoutedEventArgs e)
        {
            Yes.IsEnabled = false;
            Yes.Opacity = 0;
            No.IsEnabled = false;
            No.Opacity = 0;
            System.Windows.Media.Animation.DoubleAnimation db = new System.Windows.Media.Animation.DoubleAnimation(1, 0, new System.Windows.Duration(TimeSpan.FromSeconds(0.5)));
            UpdateState.BeginAnimation(OpacityProperty, db);
            Yes.BeginAnimation(OpacityProperty, db);
            No.BeginAnimation(OpacityProperty, db);
            UpdateState.Text = "正在下载,请稍后...";
            // Starts Update.exe from the startup folder, then closes this window.
            System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath + "\\Update.exe");
            base.Close();
        }
        
        
    }
}
