/*
 * Converts video files by running ffprobe.exe and ffmpeg.exe from the program's own folder, with
 * progress and a stop option. The user picks one of three modes; each mode sets the file filters
 * and output extension and enables its own quality list. convertButton_Click checks the paths,
 * then calls GetVideoInfo, which fills video_duration and video_bit_rate. It builds an ffmpeg
 * command line from the mode and quality index and passes it to ConvertVideo. ConvertVideo turns
 * each "time=" value that ffmpeg writes to stderr into a percentage of video_duration, and treats
 * a disabled Stop button as the signal to end. The proc field holds the running child process, and
 * CloseProc releases it before each start, after each run and when the form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace MKVFileConverter
{
	public class ConvertForm : System.Windows.Forms.Form
	{
        #region *** private
        /// <summary>
        /// The child process that is running, if any. GetVideoInfo and ConvertVideo both call
        /// CloseProc before they replace it, so there is never more than one.
        /// </summary>
        private System.Diagnostics.Process proc = null;
        /// <summary>
        /// Length of the source in seconds, read from ffprobe's duration= line. ConvertVideo
        /// divides by it to get progress; a value of 0 turns progress updates off.
        /// </summary>
        private double video_duration = 0;
        /// <summary>
        /// Bit rate read from ffprobe's bit_rate= line and passed to several command lines as -b:v.
        /// It stays 0 when the line is missing or is not an int, including values too large for
        /// int.
        /// </summary>
        private int video_bit_rate = 0;

        /// <summary>
        /// Both paths are set in the constructor and stay empty before it runs.
        /// </summary>
        private string ffmpeg_path = "";
        private string ffprobe_path = "";
        #endregion

        #region --- Local Variable

        /// <summary>
        /// Settings for the current mode. The radio button handlers rewrite them, and the file
        /// dialogs and the extension check in convertButton_Click read them. The start values match
        /// the MP4 mode, which the designer checks by default.
        /// </summary>
        private string sourceDefaultExt = "mkv";
        private string sourceFilter = "MKV Files|*.mkv";
        private string outputDefaultExt = "mp4";
        private string outputFilter = "MP4 Files|*.mp4";
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.LinkLabel linkLabel;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Button stopButton;
        private System.Windows.Forms.Button convertButton;
        private System.Windows.Forms.GroupBox progressGroupBox;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.GroupBox outputGroupBox;
        private System.Windows.Forms.Button outputButton;
        private System.Windows.Forms.TextBox outputTextBox;
        private System.Windows.Forms.GroupBox sourceGroupBox;
        private System.Windows.Forms.Button sourceButton;
        private System.Windows.Forms.TextBox sourceTextBox;
        private System.Windows.Forms.GroupBox formatGroupBox;
        private System.Windows.Forms.RadioButton mkvRadioButton;
        private System.Windows.Forms.RadioButton aviRadioButton;
        private System.Windows.Forms.RadioButton mp4RadioButton;
        private System.Windows.Forms.ComboBox mp4ComboBox;
        private System.Windows.Forms.Label mp4Label;
        private System.Windows.Forms.Label aviLabel;
        private System.Windows.Forms.ComboBox aviComboBox;
        private System.Windows.Forms.Label mkvLabel;
        private System.Windows.Forms.ComboBox mkvComboBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion

		public ConvertForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			string appPath = Path.GetDirectoryName(Application.ExecutablePath);//exe文件路径
			// When the executable sits in a drive root, GetDirectoryName already ends with a
			// backslash, e.g. "C:\". TrimEnd drops it, so the path keeps one backslash while a
			// network path such as "\\server\share" keeps its leading two.
			ffmpeg_path = appPath.TrimEnd('\\') + "\\ffmpeg.exe";
            ffprobe_path = appPath.TrimEnd('\\') + "\\ffprobe.exe";
            // The designer adds the items but selects none, so SelectedIndex would be -1. With -1
            // no quality branch in convertButton_Click matches, and the fallback command line is
            // used.
            mp4ComboBox.SelectedIndex = 0;
            aviComboBox.SelectedIndex = 0;
            mkvComboBox.SelectedIndex = 0;
		}

        #region --- Form ---
        private void closeButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void ConvertForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // convertButton_Click disables closeButton for the whole run. This also refuses the
            // title-bar close, which can still be clicked because ConvertVideo pumps messages
            // through DoEvents.
            e.Cancel = !closeButton.Enabled;
        }

        private void ConvertForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Kills any child process still left once the form has closed.
            CloseProc();
        }

        private void linkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start with a single string goes through the shell, which opens the label
            // text with whatever program the system links to it.
            System.Diagnostics.Process.Start(linkLabel.Text);
        }
        #endregion

        #region --- Base Function ---

        /// <summary>
        /// Kills the current child if it is still running, releases its handle and clears the
        /// field. Every exception is swallowed, for example when the process exits between the
        /// HasExited check and Kill. It does nothing harmful when proc is null, so callers use it
        /// freely in finally blocks.
        /// </summary>
        private void CloseProc()
        {
            try
            {
                if (proc != null) 
                {
                    // Refresh drops cached process data so HasExited reflects the current state.
                    proc.Refresh();
                    if (!proc.HasExited)
                    {
                        proc.Kill();
                    }
                    proc.Close();
                }
                proc = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取视频信息
        /// </summary>
        /// <param name="fileName">文件路径</param>
        private bool GetVideoInfo( string fileName )
        {
            // Cleared first so a failed probe cannot leave the values of an earlier file behind.
            video_duration = 0;
            video_bit_rate = 0;

            // -show_format makes ffprobe print the container details as key=value lines. The file
            // name is quoted so that paths with spaces stay one argument.
            ProcessStartInfo procInfo = new ProcessStartInfo(
                ffprobe_path,
                "-v quiet -print_format default -show_format " +
                "\"" + fileName + "\"");
            procInfo.UseShellExecute = false;
            procInfo.CreateNoWindow = true;
            procInfo.RedirectStandardOutput = true;
            procInfo.RedirectStandardError = false;

            string cStdout = "";
            try
            {
                CloseProc();
                proc = System.Diagnostics.Process.Start(procInfo);

                // All of stdout is read before WaitForExit. Waiting first could stall if ffprobe
                // filled the pipe buffer and blocked on writing.
                cStdout = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
            }
            catch
            {
                // Any start failure, such as a missing ffprobe.exe, ends up as empty output and
                // therefore returns false.
                cStdout = "";
            }
            finally
            {
                CloseProc();
            }

            if (cStdout != "")
            {
                // Splitting on both '\n' and '\r' leaves empty entries between CRLF pairs; these
                // match neither prefix and are skipped.
                string[] lines = cStdout.Split('\n', '\r');
                foreach (string line in lines)
                {
                    // Both prefixes are 9 characters long, hence Substring(9). For example
                    // "duration=125.500000" parses as 125.5 in the invariant culture, whatever
                    // decimal separator the user's locale uses.
                    if (line.StartsWith("duration=") &&
                        !double.TryParse(line.Substring(9), NumberStyles.Float, CultureInfo.InvariantCulture, out video_duration))
                    {
                        video_duration = 0;
                    }
                    if (line.StartsWith("bit_rate=") &&
                        !int.TryParse(line.Substring(9), out video_bit_rate))
                    {
                        video_bit_rate = 0;
                    }
                }
                // Only the duration decides success; the bit rate may still be 0.
                if (video_duration > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 转换视频
        /// </summary>
        private bool ConvertVideo( string arguments )
        {
            progressBar.Value = progressBar.Minimum;

            ProcessStartInfo procInfo = new ProcessStartInfo(ffmpeg_path, arguments);
            procInfo.UseShellExecute = false;
            procInfo.CreateNoWindow = true;
            procInfo.RedirectStandardOutput = false;
            // ffmpeg writes its progress lines to stderr, so only stderr is redirected and read.
            procInfo.RedirectStandardError = true;

            try
            {
                CloseProc();
                proc = System.Diagnostics.Process.Start(procInfo);

                // This runs on the UI thread. ReadLine blocks until ffmpeg writes a line, and
                // StreamReader ends a line at '\r' as well as '\n'. The DoEvents call below
                // handles queued clicks and repaints between lines.
                while (proc != null && !proc.HasExited)
                {
                    if (proc.StandardError != null)
                    {
                        string cStderr = proc.StandardError.ReadLine();

                        if (cStderr != null)
                        {
                            if (cStderr != "")
                            {
                                // A progress line such as "frame= 100 fps=25 time=00:01:02.50
                                // bitrate=..." splits on spaces into tokens, and the
                                // "time=00:01:02.50" token is the one used here.
                                string[] arr = cStderr.Split(' ', '\n', '\r');
                                if( arr == null )
                                {
                                    continue;
                                }
                                foreach (string str in arr)
                                {
                                    if (str != null && 
                                        str.StartsWith("time="))
                                    {
                                        // For "00:01:02.50" GetSeconds returns 62.5. Any result of
                                        // 0 or less, such as the -1 for an unreadable time, leaves
                                        // the bar unchanged.
                                        double curTime = GetSeconds(str.Substring(5).Trim());
                                        if (curTime > 0 && video_duration > 0)
                                        {
                                            try
                                            {
                                                // The cast truncates toward zero, so 62.5 out of 125
                                                // seconds gives 50. A time past the duration gives
                                                // more than 100 and fails the range check against
                                                // the bar's default 0..100. Setting the same value
                                                // again is skipped.
                                                int value = (int)(curTime / video_duration * 100);
                                                if (value >= progressBar.Minimum &&
                                                    value <= progressBar.Maximum &&
                                                    value != progressBar.Value)
                                                {
                                                    progressBar.Value = value;
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                            }
                            // stopButton_Click only disables the button, and this check is the
                            // place that acts on it. It runs only after a non-null line, so
                            // stopping waits for ffmpeg's next line. The finally block then calls
                            // CloseProc again, which does nothing once proc is null.
                            if (!stopButton.Enabled)
                            {
                                CloseProc();
                                return false;
                            }
                            Application.DoEvents();
                        }
                    }
                }
                // ffmpeg can write part of the output and then fail, e.g. on a damaged source.
                if (proc.ExitCode != 0)
                {
                    return false;
                }
            }
            catch (System.Exception except)
            {
                // Start failures, read errors and FormatException from GetSeconds all end here.
                // The user sees a message and the method returns false.
                MessageBox.Show(except.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                CloseProc();
            }
            // Fills the bar on success; convertButton_Click resets it in its finally block once
            // the success message is closed.
            progressBar.Value = progressBar.Maximum;
            return true;
 		}

        /// <summary>
        /// 获取秒数
        /// </summary>
        private double GetSeconds(string cValue)
        {
            // Expects "HH:MM:SS.cc". Splitting on ':' and '.' must give exactly four parts, so
            // "00:01:02.50" becomes 0 h, 1 min, 2 s and 500 ms, which is 62.5 seconds. Any other
            // count returns -1. A non-numeric part makes Convert.ToInt16 throw, and that exception
            // reaches ConvertVideo's catch.
            string[] arr = cValue.Split(':', '.');
            if (arr.Length == 4)
            {
                TimeSpan ts = new TimeSpan(
                    0,
                    Convert.ToInt16(arr[0]),
                    Convert.ToInt16(arr[1]),
                    Convert.ToInt16(arr[2]),
                    // ffmpeg gives hundredths of a second; TimeSpan takes milliseconds.
                    Convert.ToInt16(arr[3]) * 10);
                return ts.TotalSeconds;
            }
            return -1;
        }
        #endregion

        #region --- File ---
        private void sourceButton_Click(object sender, System.EventArgs e)
        {
            // Starts the dialog at the current text so the last chosen file is preselected.
            openFileDialog.FileName = sourceTextBox.Text.Trim();
            openFileDialog.DefaultExt = sourceDefaultExt;
            openFileDialog.Filter = sourceFilter;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                sourceTextBox.Text = openFileDialog.FileName;
                // Suggests an output file in the same folder with the same name and the output
                // extension, for example movie.mkv becomes movie.mp4.
                outputTextBox.Text = Path.ChangeExtension(openFileDialog.FileName, outputDefaultExt);
            }
        }

        private void outputButton_Click(object sender, System.EventArgs e)
        {
            saveFileDialog.FileName = outputTextBox.Text.Trim();
            saveFileDialog.DefaultExt = outputDefaultExt;
            saveFileDialog.Filter = outputFilter;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                outputTextBox.Text = saveFileDialog.FileName;
            }
        }

        private void stopButton_Click(object sender, System.EventArgs e)
        {
            // Only Yes stops; No or Cancel leave the conversion running.
            if (MessageBox.Show("Do you want to stop?", "Question", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            if (stopButton != null)
            {
                // Disabling the button is the whole stop signal. ConvertVideo checks
                // stopButton.Enabled after each stderr line, kills ffmpeg and returns false.
                stopButton.Enabled = false;
            }
        }
        #endregion

        #region --- Format ---
        /// <summary>
        /// A CheckedChanged handler runs for the button that loses its check as well as the one
        /// that gains it. The if block applies only to the gain. The last line runs both times, so
        /// only the checked mode's quality list stays enabled. Paths are cleared because the old
        /// ones may have the wrong type.
        /// </summary>
        private void mp4RadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (mp4RadioButton.Checked)
            {
                sourceDefaultExt = "mkv";
                sourceFilter = "MKV Files|*.mkv";
                sourceGroupBox.Text = "Source File (*.mkv)";
                sourceTextBox.Text = "";
                outputDefaultExt = "mp4";
                outputFilter = "MP4 Files|*.mp4";
                outputGroupBox.Text = "Output File (*.mp4)";
                outputTextBox.Text = "";
            }
            mp4ComboBox.Enabled = mp4RadioButton.Checked;
        }

        private void aviRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (aviRadioButton.Checked)
            {
                sourceDefaultExt = "mkv";
                sourceFilter = "MKV Files|*.mkv";
                sourceGroupBox.Text = "Source File (*.mkv)";
                sourceTextBox.Text = "";
                outputDefaultExt = "avi";
                outputFilter = "AVI Files|*.avi";
                outputGroupBox.Text = "Output File (*.avi)";
                outputTextBox.Text = "";
            }
            aviComboBox.Enabled = aviRadioButton.Checked;
        }

        private void mkvRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (mkvRadioButton.Checked)
            {
                // With an empty default extension the open dialog adds none, and the "Please enter
                // a source" message shows no type name.
                sourceDefaultExt = "";
                sourceFilter = "Video Files|*.mp4;*.avi;*.wmv;*.flv;*.3gp;*.mov";
                sourceGroupBox.Text = "Source File (video)";
                sourceTextBox.Text = "";
                outputDefaultExt = "mkv";
                outputFilter = "MKV Files|*.mkv";
                outputGroupBox.Text = "Output File (*.mkv)";
                outputTextBox.Text = "";
            }
            mkvComboBox.Enabled = mkvRadioButton.Checked;
        }

        #endregion

        #region --- convert ---
        private void convertButton_Click(object sender, System.EventArgs e)
        {
            string source = sourceTextBox.Text.Trim();
            string output = outputTextBox.Text.Trim();
            if (source == "")
            {
                MessageBox.Show("Please enter a source " + sourceDefaultExt.ToUpper() + " file", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (output == "")
            {
                MessageBox.Show("Please enter an output " + outputDefaultExt.ToUpper() + " file name", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The comparison is case-insensitive on the output side, so "OUT.MP4" passes in MP4
            // mode while "out.mkv" is rejected.
            if (Path.GetExtension(output).ToLower() != ("." + outputDefaultExt))
            {
                MessageBox.Show("File extension of output file must be \"" + outputDefaultExt + "\".", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (!File.Exists(source))
            {
                MessageBox.Show("Source file \"" + source + "\" does not exist.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // After the user confirms, the existing file is deleted before ffmpeg runs. Delete
            // errors are swallowed, and the second File.Exists check catches a file that could not
            // be removed.
            if (File.Exists(output))
            {
                if (MessageBox.Show("Output file \"" + output + "\" already exists, do you want to overwrite it?", "Question", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                try
                {
                    File.Delete(output);
                }
                catch
                {
                }
                if (File.Exists(output))
                {
                    MessageBox.Show("Cannot overwrite file \"" + output + "\".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            try
            {
                // Locks the inputs for the run. A disabled closeButton blocks form closing, and an
                // enabled stopButton is the state that ConvertVideo polls. The finally block
                // restores every control, even after the early return when GetVideoInfo fails.
                formatGroupBox.Enabled = false;
                sourceGroupBox.Enabled = false;
                outputGroupBox.Enabled = false;
                closeButton.Enabled = false;
                convertButton.Enabled = false;
                stopButton.Enabled = true;
                stopButton.Focus();

                if (!GetVideoInfo(source))
                {
                    MessageBox.Show("Failed to get video information from file \"" + Path.GetFileName(source) + "\".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Fallback command, used when no branch below matches the mode and selected index.
                string cliArgs = "-y -i \"" + source + "\" -b:v " + video_bit_rate.ToString() + " \"" + output + "\"";
                if (mp4RadioButton.Checked)
                {
                    // Each if tests one index, so at most one applies. Index 0 copies the video
                    // stream unchanged, index 1 sets only the mp4 container, and index 2 also
                    // passes the probed bit rate.
                    if (mp4ComboBox.SelectedIndex == 0)
                    {
                        cliArgs = "-y " +
                            "-i \"" + source + "\" " +
                            "-c:v copy " +
                            "\"" + output + "\"";
                    }
                    if (mp4ComboBox.SelectedIndex == 1)
                    {
                        cliArgs = "-y " +
                            "-i \"" + source + "\" " +
                            "-f mp4 " +
                            "\"" + output + "\"";
                    }
                    if (mp4ComboBox.SelectedIndex == 2)
                    {
                        cliArgs = "-y " +
                            "-i \"" + source + "\" " +
                            "-f mp4 " +
                            "-b:v " + video_bit_rate.ToString() + " " +
                            "\"" + output + "\"";
                    }
                }
                if (aviRadioButton.Checked)
                {
                    // Both AVI choices encode audio as mp2; only index 0 passes the probed video
                    // bit rate.
                    if (aviComboBox.SelectedIndex == 0)
                    {
                        cliArgs = "-y " +
                            "-i \"" + source + "\" " +
                            "-f avi " +
                            "-b:v " + video_bit_rate.ToString() + " " +
                            "-c:a mp2 " +
                            "\"" + output + "\"";
                    }
                    if (aviComboBox.SelectedIndex == 1)
                    {
                        cliArgs = "-y " +
                            "-i \"" + source + "\" " +
                            "-f avi " +
                            "-c:a mp2 " +
                            "\"" + output + "\"";
                    }
                }
                if (mkvRadioButton.Checked)
                {
                    // Both MKV choices encode audio as mp3; only index 0 passes the probed video
                    // bit rate.
                    if (mkvComboBox.SelectedIndex == 0)
                    {
                        cliArgs = "-y " +
                            "-i \"" + source + "\" " +
                            "-b:v " + video_bit_rate.ToString() + " " +
                            "-c:a mp3 " +
                            "\"" + output + "\"";
                    }
                    if (mkvComboBox.SelectedIndex == 1)
                    {
                        cliArgs = "-y " +
                            "-i \"" + source + "\" " +
                            "-c:a mp3 " +
                            "\"" + output + "\"";
                    }
                }

                // Success needs a zero exit code, an existing output file and at least 100 bytes.
                // A smaller file counts as a failure and falls through to the delete below.
                if (ConvertVideo(cliArgs) && File.Exists(output))
                {
                    FileInfo info = new FileInfo(output);
                    if (info.Length >= 100)
                    {
                        MessageBox.Show("Successfully converted, output file is \"" + output + "\".", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                // Deletes the partial output after a failure or a stop; delete errors are ignored.
                if (File.Exists(output))
                {
                    try
                    {
                        File.Delete(output);
                    }
                    catch
                    {
                    }
                }
                MessageBox.Show("Failed to convert file \"" + Path.GetFileName(source) + "\".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                formatGroupBox.Enabled = true;
                sourceGroupBox.Enabled = true;
                outputGroupBox.Enabled = true;
                closeButton.Enabled = true;
                convertButton.Enabled = true;
                stopButton.Enabled = false;
                convertButton.Focus();

                // Runs after any success message has been closed, so the full bar stays visible
                // until then.
                progressBar.Value = progressBar.Minimum;
            }
        }
        #endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a call with disposing set to true releases the designer's components.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region --- InitializeComponent ---
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvertForm));
            this.closeButton = new System.Windows.Forms.Button();
            this.linkLabel = new System.Windows.Forms.LinkLabel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.stopButton = new System.Windows.Forms.Button();
            this.convertButton = new System.Windows.Forms.Button();
            this.progressGroupBox = new System.Windows.Forms.GroupBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.outputGroupBox = new System.Windows.Forms.GroupBox();
            this.outputButton = new System.Windows.Forms.Button();
            this.outputTextBox = new System.Windows.Forms.TextBox();
            this.sourceGroupBox = new System.Windows.Forms.GroupBox();
            this.sourceButton = new System.Windows.Forms.Button();
            this.sourceTextBox = new System.Windows.Forms.TextBox();
            this.formatGroupBox = new System.Windows.Forms.GroupBox();
            this.mkvLabel = new System.Windows.Forms.Label();
            this.mkvComboBox = new System.Windows.Forms.ComboBox();
            this.aviLabel = new System.Windows.Forms.Label();
            this.aviComboBox = new System.Windows.Forms.ComboBox();
            this.mp4Label = new System.Windows.Forms.Label();
            this.mp4ComboBox = new System.Windows.Forms.ComboBox();
            this.mkvRadioButton = new System.Windows.Forms.RadioButton();
            this.aviRadioButton = new System.Windows.Forms.RadioButton();
            this.mp4RadioButton = new System.Windows.Forms.RadioButton();
            this.progressGroupBox.SuspendLayout();
            this.outputGroupBox.SuspendLayout();
            this.sourceGroupBox.SuspendLayout();
            this.formatGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(297, 362);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 6;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // linkLabel
            // 
            this.linkLabel.AutoSize = true;
            this.linkLabel.Location = new System.Drawing.Point(223, 396);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(149, 12);
            this.linkLabel.TabIndex = 7;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "www.videotool.example";
            this.linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // stopButton
            // 
            this.stopButton.Enabled = false;
            this.stopButton.Location = new System.Drawing.Point(93, 362);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(75, 23);
            this.stopButton.TabIndex = 5;
            this.stopButton.Text = "Stop";
            this.stopButton.UseVisualStyleBackColor = true;
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // convertButton
            // 
            this.convertButton.Location = new System.Drawing.Point(12, 362);
            this.convertButton.Name = "convertButton";
            this.convertButton.Size = new System.Drawing.Size(75, 23);
            this.convertButton.TabIndex = 4;
            this.convertButton.Text = "Convert";
            this.convertButton.UseVisualStyleBackColor = true;
            this.convertButton.Click += new System.EventHandler(this.convertButton_Click);
            // 
            // progressGroupBox
            // 
            this.progressGroupBox.Controls.Add(this.progressBar);
            this.progressGroupBox.Location = new System.Drawing.Point(12, 286);
            this.progressGroupBox.Name = "progressGroupBox";
            this.progressGroupBox.Size = new System.Drawing.Size(360, 60);
            this.progressGroupBox.TabIndex = 3;
            this.progressGroupBox.TabStop = false;
            this.progressGroupBox.Text = "Progress";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(15, 22);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(331, 23);
            this.progressBar.TabIndex = 0;
            // 
            // outputGroupBox
            // 
            this.outputGroupBox.Controls.Add(this.outputButton);
            this.outputGroupBox.Controls.Add(this.outputTextBox);
            this.outputGroupBox.Location = new System.Drawing.Point(12, 211);
            this.outputGroupBox.Name = "outputGroupBox";
            this.outputGroupBox.Size = new System.Drawing.Size(360, 60);
            this.outputGroupBox.TabIndex = 2;
            this.outputGroupBox.TabStop = false;
            this.outputGroupBox.Text = "Output File (*.mp4)";
            // 
            // outputButton
            // 
            this.outputButton.Location = new System.Drawing.Point(271, 21);
            this.outputButton.Name = "outputButton";
            this.outputButton.Size = new System.Drawing.Size(75, 23);
            this.outputButton.TabIndex = 1;
            this.outputButton.Text = "Save";
            this.outputButton.UseVisualStyleBackColor = true;
            this.outputButton.Click += new System.EventHandler(this.outputButton_Click);
            // 
            // outputTextBox
            // 
            this.outputTextBox.Location = new System.Drawing.Point(15, 22);
            this.outputTextBox.Name = "outputTextBox";
            this.outputTextBox.Size = new System.Drawing.Size(250, 21);
            this.outputTextBox.TabIndex = 0;
            // 
            // sourceGroupBox
            // 
            this.sourceGroupBox.Controls.Add(this.sourceButton);
            this.sourceGroupBox.Controls.Add(this.sourceTextBox);
            this.sourceGroupBox.Location = new System.Drawing.Point(12, 133);
            this.sourceGroupBox.Name = "sourceGroupBox";
            this.sourceGroupBox.Size = new System.Drawing.Size(360, 60);
            this.sourceGroupBox.TabIndex = 1;
            this.sourceGroupBox.TabStop = false;
            this.sourceGroupBox.Text = "Source File (*.mkv)";
            // 
            // sourceButton
            // 
            this.sourceButton.Location = new System.Drawing.Point(271, 21);
            this.sourceButton.Name = "sourceButton";
            this.sourceButton.Size = new System.Drawing.Size(75, 23);
            this.sourceButton.TabIndex = 1;
            this.sourceButton.Text = "Open";
            this.sourceButton.UseVisualStyleBackColor = true;
            this.sourceButton.Click += new System.EventHandler(this.sourceButton_Click);
            // 
            // sourceTextBox
            // 
            this.sourceTextBox.Location = new System.Drawing.Point(15, 22);
            this.sourceTextBox.Name = "sourceTextBox";
            this.sourceTextBox.Size = new System.Drawing.Size(250, 21);
            this.sourceTextBox.TabIndex = 0;
            // 
            // formatGroupBox
            // 
            this.formatGroupBox.Controls.Add(this.mkvLabel);
            this.formatGroupBox.Controls.Add(this.mkvComboBox);
            this.formatGroupBox.Controls.Add(this.aviLabel);
            this.formatGroupBox.Controls.Add(this.aviComboBox);
            this.formatGroupBox.Controls.Add(this.mp4Label);
            this.formatGroupBox.Controls.Add(this.mp4ComboBox);
            this.formatGroupBox.Controls.Add(this.mkvRadioButton);
            this.formatGroupBox.Controls.Add(this.aviRadioButton);
            this.formatGroupBox.Controls.Add(this.mp4RadioButton);
            this.formatGroupBox.Location = new System.Drawing.Point(12, 12);
            this.formatGroupBox.Name = "formatGroupBox";
            this.formatGroupBox.Size = new System.Drawing.Size(360, 108);
            this.formatGroupBox.TabIndex = 0;
            this.formatGroupBox.TabStop = false;
            this.formatGroupBox.Text = "Convert";
            // 
            // mkvLabel
            // 
            this.mkvLabel.AutoSize = true;
            this.mkvLabel.Location = new System.Drawing.Point(218, 76);
            this.mkvLabel.Name = "mkvLabel";
            this.mkvLabel.Size = new System.Drawing.Size(47, 12);
            this.mkvLabel.TabIndex = 8;
            this.mkvLabel.Text = "Quality";
            // 
            // mkvComboBox
            // 
            this.mkvComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mkvComboBox.Enabled = false;
            this.mkvComboBox.FormattingEnabled = true;
            this.mkvComboBox.Items.AddRange(new object[] {
            "Best",
            "Normal"});
            this.mkvComboBox.Location = new System.Drawing.Point(271, 73);
            this.mkvComboBox.Name = "mkvComboBox";
            this.mkvComboBox.Size = new System.Drawing.Size(75, 20);
            this.mkvComboBox.TabIndex = 9;
            // 
            // aviLabel
            // 
            this.aviLabel.AutoSize = true;
            this.aviLabel.Location = new System.Drawing.Point(218, 50);
            this.aviLabel.Name = "aviLabel";
            this.aviLabel.Size = new System.Drawing.Size(47, 12);
            this.aviLabel.TabIndex = 5;
            this.aviLabel.Text = "Quality";
            // 
            // aviComboBox
            // 
            this.aviComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.aviComboBox.Enabled = false;
            this.aviComboBox.FormattingEnabled = true;
            this.aviComboBox.Items.AddRange(new object[] {
            "Best",
            "Normal"});
            this.aviComboBox.Location = new System.Drawing.Point(271, 47);
            this.aviComboBox.Name = "aviComboBox";
            this.aviComboBox.Size = new System.Drawing.Size(75, 20);
            this.aviComboBox.TabIndex = 6;
            // 
            // mp4Label
            // 
            this.mp4Label.AutoSize = true;
            this.mp4Label.Location = new System.Drawing.Point(218, 24);
            this.mp4Label.Name = "mp4Label";
            this.mp4Label.Size = new System.Drawing.Size(47, 12);
            this.mp4Label.TabIndex = 2;
            this.mp4Label.Text = "Quality";
            // 
            // mp4ComboBox
            // 
            this.mp4ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mp4ComboBox.FormattingEnabled = true;
            this.mp4ComboBox.Items.AddRange(new object[] {
            "Fast",
            "Normal",
            "Best"});
            this.mp4ComboBox.Location = new System.Drawing.Point(271, 21);
            this.mp4ComboBox.Name = "mp4ComboBox";
            this.mp4ComboBox.Size = new System.Drawing.Size(75, 20);
            this.mp4ComboBox.TabIndex = 3;
            // 
            // mkvRadioButton
            // 
            this.mkvRadioButton.AutoSize = true;
            this.mkvRadioButton.Location = new System.Drawing.Point(13, 74);
            this.mkvRadioButton.Name = "mkvRadioButton";
            this.mkvRadioButton.Size = new System.Drawing.Size(95, 16);
            this.mkvRadioButton.TabIndex = 7;
            this.mkvRadioButton.Text = "Video to MKV";
            this.mkvRadioButton.UseVisualStyleBackColor = true;
            this.mkvRadioButton.CheckedChanged += new System.EventHandler(this.mkvRadioButton_CheckedChanged);
            // 
            // aviRadioButton
            // 
            this.aviRadioButton.AutoSize = true;
            this.aviRadioButton.Location = new System.Drawing.Point(15, 48);
            this.aviRadioButton.Name = "aviRadioButton";
            this.aviRadioButton.Size = new System.Drawing.Size(83, 16);
            this.aviRadioButton.TabIndex = 4;
            this.aviRadioButton.Text = "MKV to AVI";
            this.aviRadioButton.UseVisualStyleBackColor = true;
            this.aviRadioButton.CheckedChanged += new System.EventHandler(this.aviRadioButton_CheckedChanged);
            // 
            // mp4RadioButton
            // 
            this.mp4RadioButton.AutoSize = true;
            this.mp4RadioButton.Checked = true;
            this.mp4RadioButton.Location = new System.Drawing.Point(15, 22);
            this.mp4RadioButton.Name = "mp4RadioButton";
            this.mp4RadioButton.Size = new System.Drawing.Size(83, 16);
            this.mp4RadioButton.TabIndex = 1;
            this.mp4RadioButton.TabStop = true;
            this.mp4RadioButton.Text = "MKV to MP4";
            this.mp4RadioButton.UseVisualStyleBackColor = true;
            this.mp4RadioButton.CheckedChanged += new System.EventHandler(this.mp4RadioButton_CheckedChanged);
            // 
            // ConvertForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 417);
            this.Controls.Add(this.formatGroupBox);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.convertButton);
            this.Controls.Add(this.progressGroupBox);
            this.Controls.Add(this.outputGroupBox);
            this.Controls.Add(this.sourceGroupBox);
            this.Controls.Add(this.linkLabel);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ConvertForm";
            this.Text = "MKV File Converter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConvertForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConvertForm_FormClosed);
            this.progressGroupBox.ResumeLayout(false);
            this.outputGroupBox.ResumeLayout(false);
            this.outputGroupBox.PerformLayout();
            this.sourceGroupBox.ResumeLayout(false);
            this.sourceGroupBox.PerformLayout();
            this.formatGroupBox.ResumeLayout(false);
            this.formatGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
