/*
 * Tests ConvertForm end to end against real ffmpeg and ffprobe, reaching its private fields and
 * methods through reflection. The Videos fixture builds the sample videos once for the class in a
 * fixed temp folder and deletes them at the end; each test gets a fresh, shown form. A WinForms
 * timer ticks inside the message loop of whatever modal box the form opens, so AnswerOpenBox can
 * answer message boxes and file dialogs from a queue that a test fills with Answer before
 * clicking. Unlocked then checks that the form is back to its idle state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MKVFileConverter.Tests
{
    /// <summary>
    /// Videos made with ffmpeg's lavfi sources in a temporary folder, shared by the tests.
    /// </summary>
    public class Videos : IDisposable
    {
        /// <summary>
        /// Both tools are expected beside the test assembly; the form is pointed at these same
        /// paths.
        /// </summary>
        public static readonly string Ffmpeg = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ffmpeg.exe");
        public static readonly string Ffprobe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ffprobe.exe");
        // One fixed folder: Mono's file dialog reopens in the folder it last showed, and hangs if
        // that folder is gone.
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "mkvconverter-tests");

        public Videos()
        {
            // A folder left over from an earlier, interrupted run is removed first, so every run
            // starts from the same files.
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
            Directory.CreateDirectory(Folder);
            Make("in.mkv", 1, "160x120", "libx264 -c:a libvorbis");
            Make("in.mp4", 1, "160x120", "libx264 -c:a aac");
            // Quick to make, and it takes ffmpeg a few seconds to convert to MP4.
            Make("long.mkv", 40, "640x480", "mpeg4 -c:a libvorbis");
            // Its last three of four seconds are damaged: ffmpeg converts the first and then
            // exits with an error.
            Run(Ffmpeg, "-v error -f lavfi -i testsrc=duration=4:size=160x120:rate=25 -c:v mjpeg -bsf:v noise=amount=trunc(n/25) \"" +
                Path.Combine(Folder, "damaged.mkv") + "\"");
        }

        /// <summary>
        /// The codecs string carries the video codec and then any further options, so "libx264 -c:a
        /// libvorbis" becomes "-c:v libx264 -c:a libvorbis"; -shortest ends the file when the
        /// shorter of the picture and tone inputs ends.
        /// </summary>
        void Make(string name, int seconds, string size, string codecs)
        {
            Run(Ffmpeg, "-v error -f lavfi -i testsrc=duration=" + seconds + ":size=" + size + ":rate=25 -f lavfi -i sine=duration=" + seconds +
                " -c:v " + codecs + " -shortest \"" + Path.Combine(Folder, name) + "\"");
        }

        /// <summary>
        /// Runs a tool to completion and returns its standard output without the trailing newline,
        /// so it can be compared with ffprobe values directly.
        /// </summary>
        public static string Run(string program, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process process = Process.Start(info))
            {
                // Output is read to the end before waiting, because a full pipe would keep the
                // child blocked and WaitForExit would never return.
                string stdout = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return stdout.Trim();
            }
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }

    public class ConvertFormTests : IClassFixture<Videos>, IDisposable
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        readonly Videos videos;
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own form and answer timer.
        /// </summary>
        readonly ConvertForm form = new ConvertForm();
        readonly Timer answerTimer = new Timer();
        /// <summary>
        /// Answers not yet given, in order; once it is empty, further boxes stay open.
        /// </summary>
        Queue<object> answers = new Queue<object>();
        List<string> said;
        /// <summary>
        /// The last box answered, so a box that is still closing is not handed a second answer on
        /// the next tick.
        /// </summary>
        Form answered;

        public ConvertFormTests(Videos videos)
        {
            this.videos = videos;
            form.Show();
            Set("ffmpeg_path", Videos.Ffmpeg);
            Set("ffprobe_path", Videos.Ffprobe);
            // At 50 ms the timer fires soon after a box opens; its ticks run on the UI thread
            // inside the box's modal loop.
            answerTimer.Interval = 50;
            answerTimer.Tick += delegate { AnswerOpenBox(); };
            answerTimer.Start();
        }

        public void Dispose()
        {
            answerTimer.Dispose();
            form.Dispose();
        }

        /// <summary>
        /// Reads a private instance field of the form; a misspelled name makes GetField return null
        /// and the call throw.
        /// </summary>
        T Get<T>(string name)
        {
            return (T)typeof(ConvertForm).GetField(name, Private).GetValue(form);
        }

        void Set(string name, object value)
        {
            typeof(ConvertForm).GetField(name, Private).SetValue(form, value);
        }

        object Call(string name, params object[] arguments)
        {
            return typeof(ConvertForm).GetMethod(name, Private).Invoke(form, arguments);
        }

        string InFolder(string name)
        {
            return Path.Combine(videos.Folder, name);
        }

        /// <summary>
        /// Answers the modal boxes that open from now on, in turn: a message box with the next
        /// DialogResult, a file dialog by typing the next string as its file name. Returns what
        /// each box said: a message box's text, a file dialog's title.
        /// </summary>
        List<string> Answer(params object[] replies)
        {
            answers = new Queue<object>(replies);
            said = new List<string>();
            return said;
        }

        /// <summary>
        /// Runs on answerTimer's ticks: hands the box that is open, if not answered yet, the next answer.
        /// </summary>
        void AnswerOpenBox()
        {
            // The newest visible window other than the form itself is taken as the open box.
            Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != form && f.Visible);
            if (box == null || box == answered || answers.Count == 0)
            {
                return;
            }
            answered = box;
            object answer = answers.Dequeue();
            if (answer is string)
            {
                said.Add(box.Text);
                // The text typed into the dialog's focused control is taken as the file name, and
                // its accept button confirms it.
                box.ActiveControl.Text = (string)answer;
                ((Button)box.AcceptButton).PerformClick();
            }
            else
            {
                // A message box's text is read from its private msgbox_text field, and setting
                // DialogResult closes it with that answer.
                said.Add((string)box.GetType().GetField("msgbox_text", Private).GetValue(box));
                box.DialogResult = (DialogResult)answer;
            }
        }

        void Click(string button)
        {
            // Button and RadioButton each have their own PerformClick.
            object control = Get<object>(button);
            control.GetType().GetMethod("PerformClick").Invoke(control, null);
        }

        /// <summary>
        /// True when the form is idle again: Convert and Close usable, Stop not, and all three
        /// group boxes enabled.
        /// </summary>
        bool Unlocked()
        {
            return Get<Button>("convertButton").Enabled && Get<Button>("closeButton").Enabled && !Get<Button>("stopButton").Enabled &&
                Get<GroupBox>("formatGroupBox").Enabled && Get<GroupBox>("sourceGroupBox").Enabled && Get<GroupBox>("outputGroupBox").Enabled;
        }

        [Theory]
        [InlineData("avi", "Source File (*.mkv)", "Output File (*.avi)")]
        [InlineData("mkv", "Source File (video)", "Output File (*.mkv)")]
        [InlineData("mp4", "Source File (*.mkv)", "Output File (*.mp4)")]
        public void PickingAConversionSetsCaptionsClearsPathsAndEnablesOnlyItsQuality(string target, string sourceCaption, string outputCaption)
        {
            // MKV to MP4 is checked at start: pick another first so that picking it fires too.
            Click(target == "avi" ? "mkvRadioButton" : "aviRadioButton");
            // Text in both boxes shows that picking a conversion clears them.
            Get<TextBox>("sourceTextBox").Text = "a";
            Get<TextBox>("outputTextBox").Text = "b";

            Click(target + "RadioButton");

            Assert.Equal(sourceCaption, Get<GroupBox>("sourceGroupBox").Text);
            Assert.Equal(outputCaption, Get<GroupBox>("outputGroupBox").Text);
            Assert.Equal("", Get<TextBox>("sourceTextBox").Text);
            Assert.Equal("", Get<TextBox>("outputTextBox").Text);
            foreach (string quality in new[] { "mp4", "avi", "mkv" })
            {
                // Only the picked conversion's quality list is enabled.
                Assert.Equal(quality == target, Get<ComboBox>(quality + "ComboBox").Enabled);
            }
        }

        [Fact]
        public void OpenSetsTheSourceAndProposesTheOutputAndSaveSetsTheOutput()
        {
            string output = InFolder("chosen.avi");
            // The Open dialog receives in.mkv and the Save As dialog receives the chosen output,
            // in that order.
            List<string> said = Answer(InFolder("in.mkv"), output);
            Click("aviRadioButton");

            Click("sourceButton");
            Assert.Equal(InFolder("in.mkv"), Get<TextBox>("sourceTextBox").Text);
            // The proposed output keeps the source's folder and name and takes the target's
            // extension: in.mkv becomes in.avi.
            Assert.Equal(InFolder("in.avi"), Get<TextBox>("outputTextBox").Text);

            Click("outputButton");
            Assert.Equal(output, Get<TextBox>("outputTextBox").Text);
            Assert.Equal(new[] { "Open", "Save As" }, said);
        }

        [Theory]
        [InlineData("mp4", 0, "in.mkv", "mov,mp4,m4a,3gp,3g2,mj2")]
        [InlineData("mp4", 1, "in.mkv", "mov,mp4,m4a,3gp,3g2,mj2")]
        [InlineData("mp4", 2, "in.mkv", "mov,mp4,m4a,3gp,3g2,mj2")]
        [InlineData("avi", 0, "in.mkv", "avi")]
        [InlineData("avi", 1, "in.mkv", "avi")]
        [InlineData("mkv", 0, "in.mp4", "matroska,webm")]
        [InlineData("mkv", 1, "in.mp4", "matroska,webm")]
        public void ConvertWritesTheTargetContainerAndReportsSuccess(string target, int quality, string source, string formatName)
        {
            string output = InFolder("out" + quality + "." + target);
            Click(target + "RadioButton");
            // The index picks a quality entry; the cases cover indexes 0 to 2 for MP4 and 0 to 1
            // for AVI and MKV.
            Get<ComboBox>(target + "ComboBox").SelectedIndex = quality;
            Get<TextBox>("sourceTextBox").Text = InFolder(source);
            Get<TextBox>("outputTextBox").Text = output;
            List<string> said = Answer(DialogResult.OK);

            Click("convertButton");

            Assert.Equal(new[] { "Successfully converted, output file is \"" + output + "\"." }, said);
            // At least 100 bytes, so an empty or stub file does not pass.
            Assert.True(new FileInfo(output).Length >= 100);
            // ffprobe names the container of the written file; an MP4, for example, reports
            // "mov,mp4,m4a,3gp,3g2,mj2".
            Assert.Equal(formatName, Videos.Run(Videos.Ffprobe, "-v error -show_entries format=format_name -of default=nw=1:nk=1 \"" + output + "\""));
            Assert.True(Unlocked());
            File.Delete(output);
        }

        [Fact]
        public void ConvertReportsAFailureAndRemovesTheOutputWhenFfmpegFailsPartway()
        {
            string output = InFolder("damaged.mp4");
            // No radio click here: MKV to MP4 is checked at start.
            Get<ComboBox>("mp4ComboBox").SelectedIndex = 1;
            Get<TextBox>("sourceTextBox").Text = InFolder("damaged.mkv");
            Get<TextBox>("outputTextBox").Text = output;
            List<string> said = Answer(DialogResult.OK);

            Click("convertButton");

            Assert.Equal(new[] { "Failed to convert file \"damaged.mkv\"." }, said);
            // The partial output is removed after the failure.
            Assert.False(File.Exists(output));
            Assert.True(Unlocked());
        }

        [Fact]
        public void ConvertChecksItsInputsBeforeRunningFfmpeg()
        {
            string output = InFolder("checked.mp4");
            string notVideo = InFolder("note.mkv");
            File.WriteAllText(notVideo, "not a video");
            // Each case holds a source, an output and the one message it must show.
            string[][] cases =
            {
                new[] { "", output, "Please enter a source MKV file" },
                new[] { InFolder("in.mkv"), "", "Please enter an output MP4 file name" },
                new[] { InFolder("in.mkv"), InFolder("checked.avi"), "File extension of output file must be \"mp4\"." },
                new[] { InFolder("gone.mkv"), output, "Source file \"" + InFolder("gone.mkv") + "\" does not exist." },
                new[] { notVideo, output, "Failed to get video information from file \"note.mkv\"." },
            };
            foreach (string[] check in cases)
            {
                Get<TextBox>("sourceTextBox").Text = check[0];
                Get<TextBox>("outputTextBox").Text = check[1];
                List<string> said = Answer(DialogResult.OK);
                Click("convertButton");
                Assert.Equal(new[] { check[2] }, said);
                // A rejected input must leave no output file behind.
                Assert.False(File.Exists(output) || File.Exists(InFolder("checked.avi")));
                Assert.True(Unlocked());
            }

            // The output box still holds this path from the last case; the existing file should
            // trigger the overwrite question.
            File.WriteAllText(output, "kept");
            Get<TextBox>("sourceTextBox").Text = InFolder("in.mkv");
            List<string> asked = Answer(DialogResult.No);
            Click("convertButton");
            Assert.Equal(new[] { "Output file \"" + output + "\" already exists, do you want to overwrite it?" }, asked);
            // Answering No leaves the existing file untouched.
            Assert.Equal("kept", File.ReadAllText(output));
            File.Delete(output);
        }

        /// <summary>
        /// Starts converting the long video to MP4 (Normal) and, once the progress bar moves, does what.
        /// </summary>
        void ConvertLongAnd(string output, Action what)
        {
            Get<ComboBox>("mp4ComboBox").SelectedIndex = 1;
            Get<TextBox>("sourceTextBox").Text = InFolder("long.mkv");
            Get<TextBox>("outputTextBox").Text = output;
            // Polls every 100 ms; its ticks run only while the form pumps messages during the
            // conversion started by the click below.
            Timer later = new Timer();
            later.Interval = 100;
            later.Tick += delegate
            {
                if (Get<ProgressBar>("progressBar").Value > 0)
                {
                    // Stopped before acting, so the action runs once even if a box opened by it
                    // lets further ticks through.
                    later.Stop();
                    what();
                }
            };
            later.Start();
            // Returns only once the conversion has ended and its result box has been answered.
            Click("convertButton");
            later.Dispose();
        }

        [Fact]
        public void StopAnsweredYesEndsFfmpegAndRemovesThePartialOutput()
        {
            string output = InFolder("stopped.mp4");
            // Yes answers the stop question and OK the failure message that follows.
            List<string> said = Answer(DialogResult.Yes, DialogResult.OK);
            ConvertLongAnd(output, () => Click("stopButton"));

            Assert.Equal(new[] { "Do you want to stop?", "Failed to convert file \"long.mkv\"." }, said);
            Assert.False(File.Exists(output));
            // No ffmpeg process may outlive the stop.
            Assert.Empty(Process.GetProcessesByName("ffmpeg"));
            Assert.True(Unlocked());

            // Answering No lets the same conversion run on to success.
            said = Answer(DialogResult.No, DialogResult.OK);
            ConvertLongAnd(output, () => Click("stopButton"));
            Assert.Equal(new[] { "Do you want to stop?", "Successfully converted, output file is \"" + output + "\"." }, said);
            File.Delete(output);
        }

        [Fact]
        public void TheWindowRefusesToCloseWhileConvertingAndClosesOtherwise()
        {
            string output = InFolder("closing.mp4");
            bool openAfterClose = false;
            List<string> said = Answer(DialogResult.OK);
            ConvertLongAnd(output, () =>
            {
                // Closing mid-conversion must open no box and leave the form shown, which the
                // single queued answer also checks.
                form.Close();
                openAfterClose = !form.IsDisposed && form.Visible;
            });
            Assert.True(openAfterClose);
            Assert.Equal(new[] { "Successfully converted, output file is \"" + output + "\"." }, said);
            File.Delete(output);

            // Idle now, so Close must close and dispose the form.
            Click("closeButton");
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ProgressAndProbeRulesReadFfmpegsOutput()
        {
            // 00:01:30.50 is 0 h, 1 min and 30.50 s: 60 + 30.5 = 90.5.
            Assert.Equal(90.5, (double)Call("GetSeconds", "00:01:30.50"), 3);
            Assert.Equal(-1.0, (double)Call("GetSeconds", "N/A"));

            Assert.True((bool)Call("GetVideoInfo", InFolder("in.mkv")));
            // With nw=1:nk=1 ffprobe prints bare values, duration on the first line and bit rate
            // on the second.
            string[] probed = Videos.Run(Videos.Ffprobe, "-v error -show_entries format=duration,bit_rate -of default=nw=1:nk=1 \"" + InFolder("in.mkv") + "\"").Split('\n');
            // ffprobe writes the duration with a dot, so it is parsed with the invariant culture;
            // the match is to three decimal places.
            Assert.Equal(double.Parse(probed[0], System.Globalization.CultureInfo.InvariantCulture), Get<double>("video_duration"), 3);
            Assert.Equal(int.Parse(probed[1]), Get<int>("video_bit_rate"));
        }
    }
}
