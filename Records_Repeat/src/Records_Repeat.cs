using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Records_Repeat
{
    /// <summary>
    /// State is spread over the bl_ flags, the path and array fields, and the text of
    /// Bt_Start_Pause, which the click handler compares against literal captions such as "Pause
    /// Record" and "Resume Repeat". Renaming any caption set in StartRecord, PauseRecord,
    /// StartRepeat or the other state methods means changing the matching comparison in
    /// Bt_Start_Pause_Click, or the button stops responding.
    /// </summary>
    public class Records_Repeat : TWControl.TWControl
    {
        #region Declaration

        /// <summary>
        /// Rows hold the two "---"-separated parts of each recorded command, indexed by the number
        /// at the start of each list item.
        /// </summary>
        private string[,] strarr_record_command = null;
        /// <summary>
        /// Set only in the record branch of Bt_Browse_Click and copied back into Tb_Path whenever
        /// record mode is selected. It starts empty, so File.Exists fails and the control group
        /// stays disabled until a file is chosen. SaveRecords opens and writes this path.
        /// </summary>
        private string str_record_file_path = "";
        /// <summary>
        /// Set only in the repeat branch of Bt_Browse_Click. ReadRecords reads the commands from
        /// this path and SaveRepeatData writes the run results to it, so results go back into the
        /// same file the commands came from.
        /// </summary>
        private string str_repeat_file_path = "";

        /// <summary>
        /// Both save paths call ClearBuffer right after a successful save, and ClearBuffer sets
        /// this back to false, so it is false again when Bt_Save_Click returns. In record mode the
        /// "Save Done!" status row is what lets the next Start Record skip the unsaved-data prompt.
        /// </summary>
        private bool bl_is_saved = false;
        /// <summary>
        /// True only while Bt_Save_Click runs. While set, SelectedIndexChanged leaves the edit
        /// buttons alone and Bt_Hide does not minimize the form.
        /// </summary>
        private bool bl_is_saving = false;
        /// <summary>
        /// True between StartRecord or ResumeRecord and PauseRecord or StopRecord, provided a
        /// SetRecordMode subscriber exists. While it is true, selecting a row does not enable
        /// Delete or Move, so the list cannot be rearranged during recording.
        /// </summary>
        private bool bl_is_recording = false;
        private bool bl_is_pause = false;

        /// <summary>
        /// Drives timed replay. StartRepeat and ResumeRepeat set its interval and start it, each
        /// Tick runs one step, and PauseRepeat and StopRepeat stop it. As a Windows Forms timer it
        /// raises Tick on the UI thread, so the tick handler can update the list box directly.
        /// </summary>
        private System.Windows.Forms.Timer Timer_Repeat = new System.Windows.Forms.Timer();
        /// <summary>
        /// Its interval is set to half the repeat delay, with a floor of 1 ms, each time a timed
        /// run starts or resumes.
        /// </summary>
        private System.Windows.Forms.Timer Timer_Repeat_Inner = new System.Windows.Forms.Timer();
        /// <summary>
        /// Read and written only by Timer_Repeat_Inner_Tick, where it starts at 0.
        /// </summary>
        private int int_delay_index = 0;
        /// <summary>
        /// Set by LoadRecords to Cls_Records_Repeat.StrArr_Command, so it refers to the same array
        /// rather than a copy. It is used only to build the list text; the run code reads
        /// StrArr_Command directly.
        /// </summary>
        private string[] strarr_repeat_records = null;
        /// <summary>
        /// Delay in milliseconds; 0 selects the untimed loop in which every step runs at once.
        /// </summary>
        private int int_repeat_delay = 0;
        /// <summary>
        /// One entry per loaded command: "NON" until the step runs, then "DONE" or "FAILED".
        /// SaveRepeatData passes it, index-aligned with strarr_repeat_data, to WriteDownRepeatData.
        /// </summary>
        private string[] strarr_repeat_status = null;
        /// <summary>
        /// One entry per loaded command. Each entry holds "DATA" until its step runs and then holds
        /// Cls_Command_List.Str_Repeat_Data as read after that step. SaveRepeatData treats null
        /// here as nothing to save and reports failure.
        /// </summary>
        private string[] strarr_repeat_data = null;
        /// <summary>
        /// Holds "record", "repeat" or "" before either radio button is checked.
        /// Records_Repeat_Load checks Rb_Record, whose CheckedChanged handler sets "record".
        /// Handlers compare against these exact literals, so any other value falls through every
        /// mode branch.
        /// </summary>
        public string Str_Mode = "";

        /// <summary>
        /// Grows by one "c0---c1///" entry per WriteCommand call. The count of its "///"-separated
        /// pieces gives the next row's index. GetRecords trims it and splits it into
        /// strarr_record_command, and ClearBuffer empties it in record mode.
        /// </summary>
        private string str_temp_command = "";
        /// <summary>
        /// A zero-based step index after which the replay pauses; -1 means no breakpoint.
        /// </summary>
        private int int_repeat_breakpoint = -1;
        /// <summary>
        /// Signature shared by SetRecordMode: true is passed when recording starts or resumes,
        /// false when it pauses or stops.
        /// </summary>
        public delegate void RecordEvent(bool value);
        /// <summary>
        /// Backing field for SetRecordMode; it is null with no subscribers, and every raise site
        /// checks for null before invoking.
        /// </summary>
        private RecordEvent recordevent;
        /// <summary>
        /// Signature shared by SetRepeatMode: true when a replay starts or resumes, false when it
        /// pauses or stops.
        /// </summary>
        public delegate void RepeatEvent(bool value);
        /// <summary>
        /// Backing field for SetRepeatMode; null until a handler is added, and checked before each
        /// invoke.
        /// </summary>
        private RepeatEvent repeatevent;

        /// <summary>
        /// The explicit accessors only combine handlers into the private field, so the event can
        /// only be raised from inside this class.
        /// </summary>
        public event RecordEvent SetRecordMode
        {
            add { recordevent += value; }
            remove { recordevent -= value; }
        }
        /// <summary>
        /// StartRepeat raises true before step 0 runs. If that step fails, PauseRepeat or
        /// StopRepeat raises false during the same call, so subscribers can see true and false back
        /// to back.
        /// </summary>
        public event RepeatEvent SetRepeatMode
        {
            add { repeatevent += value; }
            remove { repeatevent -= value; }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// InitializeComponent has to run first because every control field is null until it
        /// creates them. The handlers attached afterwards cover the list, the two numeric text
        /// boxes and both timer ticks, which the designer code does not wire.
        /// </summary>
        public Records_Repeat()
        {
            InitializeComponent();

            // Disposes Timer_Repeat when the control is disposed; the overridden Dispose only
            // handles the designer container.
            this.Disposed +=new EventHandler(Records_Repeat_Disposed);
            ListB_Command.SelectedIndexChanged += new EventHandler(ListB_Command_SelectedIndexChanged);
            ListB_Command.TextChanged += new EventHandler(ListB_Command_TextChanged);
            Tb_Delay.TextChanged += new EventHandler(Tb_Delay_TextChanged);
            Tb_Delay.KeyPress += new KeyPressEventHandler(Tb_Delay_KeyPress);
            Tb_Breakpoint.TextChanged += new EventHandler(Tb_Breakpoint_TextChanged);
            Tb_Breakpoint.KeyPress += new KeyPressEventHandler(Tb_Breakpoint_KeyPress);
            Timer_Repeat.Tick += new EventHandler(Timer_Repeat_Tick);
            Timer_Repeat_Inner.Tick += new EventHandler(Timer_Repeat_Inner_Tick);
        }

        /// <summary>
        /// Only Timer_Repeat is disposed here; Timer_Repeat_Inner is not.
        /// </summary>
        private void Records_Repeat_Disposed(object sender, EventArgs e)
        {
            Timer_Repeat.Dispose();
        }

        /// <summary>
        /// Checking Rb_Record fires Rb_Record_CheckedChanged, which sets Str_Mode and the record
        /// layout. The next line then disables the group after that handler has run; at load the
        /// record path is empty anyway, so File.Exists would have failed.
        /// </summary>
        private void Records_Repeat_Load(object sender, EventArgs e)
        {
            Rb_Record.Checked = true;
            Grb_Control.Enabled = false;
        }

        /// <summary>
        /// Switching modes clears that mode's buffers, and each mode keeps its own file path.
        /// </summary>
        private void Rb_Record_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both check and uncheck, so this handler also runs when the
            // user switches to Repeat; the else branch handles that case.
            if (Rb_Record.Checked)
            {
                Str_Mode = "record";

                Tb_Path.Text = str_record_file_path;
                Bt_Browse.Enabled = true;

                Grb_Control.Text = "Record Control";
                Bt_Start_Pause.Text = "Start Record";
                Bt_Stop.Text = "Stop Record";
                Bt_Delete.Visible = true;
                Bt_Move_Up.Visible = true;
                Bt_Move_Down.Visible = true;
                Bt_Load_Records.Visible = false;
                Bt_Save_Records.Visible = true;
                Lb_BP.Visible = false;
                Tb_Breakpoint.Visible = false;
                Lb_Delay.Visible = false;
                Tb_Delay.Visible = false;

                // Str_Mode is set before this call, so ClearBuffer clears the record buffers.
                // Reversing the order would clear the other mode's state instead.
                ClearBuffer();

                // With an existing file, only Start is usable: Stop and Save stay off until a
                // recording has started and stopped.
                if (File.Exists(str_record_file_path))
                {
                    Grb_Control.Enabled = true;
                    Bt_Start_Pause.Enabled = true;
                    Bt_Stop.Enabled = false;
                    Bt_Save_Records.Enabled = false;
                }
                else
                {
                    Bt_Start_Pause.Enabled = true;
                    Bt_Stop.Enabled = false;
                    Bt_Save_Records.Enabled = false;
                    Grb_Control.Enabled = false;
                }
            }
            else
            {
                // Runs when Record is unchecked. If neither mode is checked, browsing and the
                // control group are switched off.
                if (!Rb_Repeat.Checked)
                {
                    Bt_Browse.Enabled = false;
                    Grb_Control.Enabled = false;
                }
            }
        }

        private void Rb_Repeat_CheckedChanged(object sender, EventArgs e)
        {
            if (Rb_Repeat.Checked)
            {
                // Set before ClearBuffer below so that the repeat buffers, and also
                // strarr_record_command, are the ones cleared.
                Str_Mode = "repeat";

                Tb_Path.Text = str_repeat_file_path;
                Bt_Browse.Enabled = true;

                Grb_Control.Text = "Repeat Control";
                Bt_Start_Pause.Text = "Start Repeat";
                Bt_Stop.Text = "Stop Repeat";
                Bt_Delete.Visible = false;
                Bt_Move_Up.Visible = false;
                Bt_Move_Down.Visible = false;
                Bt_Load_Records.Visible = true;
                Bt_Save_Records.Visible = true;
                Lb_BP.Visible = true;
                Tb_Breakpoint.Visible = true;
                Lb_Delay.Visible = true;
                Tb_Delay.Visible = true;

                ClearBuffer();

                // In repeat mode only Load is offered at first. Start, Stop, the breakpoint box
                // and the delay box stay off until Bt_Load_Records_Click has loaded the file.
                if (File.Exists(str_repeat_file_path))
                {
                    Grb_Control.Enabled = true;
                    Bt_Load_Records.Enabled = true;
                    Bt_Start_Pause.Enabled = false;
                    Bt_Stop.Enabled = false;
                    Tb_Breakpoint.Enabled = false;
                    Tb_Delay.Enabled = false;
                    Bt_Save_Records.Enabled = false;
                }
                else
                {
                    Bt_Load_Records.Enabled = true;
                    Bt_Start_Pause.Enabled = false;
                    Bt_Stop.Enabled = false;
                    Tb_Breakpoint.Enabled = false;
                    Tb_Delay.Enabled = false;
                    Grb_Control.Enabled = false;
                    Bt_Save_Records.Enabled = false;
                }
            }
            else
            {
                if (!Rb_Record.Checked)
                {
                    Bt_Browse.Enabled = false;
                    Grb_Control.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Record mode uses a save dialog so a new file can be named and then created with a
        /// template; repeat mode uses an open dialog that requires an existing file. The
        /// File.Exists check at the end decides whether the control group is usable.
        /// </summary>
        private void Bt_Browse_Click(object sender, EventArgs e)
        {
            if (Str_Mode == "record")
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
                dlg.RestoreDirectory = true;
                dlg.FileName = str_record_file_path;
                dlg.AddExtension = true;
                dlg.Filter = "XML File(*.xml)|*.xml|All Files(*.*)|*.*";
                // CreatePrompt makes the dialog ask before accepting a name for a file that does
                // not exist yet.
                dlg.CreatePrompt = true;
                // Cancelling in record mode returns before the final File.Exists check, so the
                // control group keeps its current state.
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The path is taken only when the dialog is confirmed.
                str_record_file_path = dlg.FileName;
                if (dlg.FileName != "")
                {
                    if (!File.Exists(dlg.FileName))
                    {
                        // CreateNew only runs when the file is missing, so an existing file is not
                        // truncated here; WriteXmlInfo then empties it anyway.
                        FileStream fs = new FileStream(dlg.FileName, FileMode.CreateNew, FileAccess.ReadWrite);
                        fs.Close();
                    }
                    // Writes an empty spreadsheet template over the chosen file every time a
                    // record path is picked, so any records already in it are lost.
                    WriteXmlInfo(str_record_file_path);
                }
                Tb_Path.Text = dlg.FileName;
            }
            else
            {
                // Cancelling this dialog skips the block below, but the final File.Exists check
                // still runs against the unchanged Tb_Path.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath);
                dlg.RestoreDirectory = true;
                dlg.FileName = Tb_Path.Text;
                dlg.AddExtension = true;
                dlg.Multiselect = false;
                dlg.Filter = "XML File(*.xml)|*.xml|All Files(*.*)|*.*";
                // CheckFileExists means a confirmed dialog always names an existing file, which
                // ReadRecords later opens.
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // The list and the step controls reset only when a different file is picked.
                    // Re-picking the same file keeps the loaded steps.
                    if (str_repeat_file_path != dlg.FileName)
                    {
                        ListB_Command.Items.Clear();
                        Bt_Load_Records.Enabled = true;
                        Tb_Breakpoint.Enabled = false;
                        Tb_Delay.Enabled = false;
                        Bt_Start_Pause.Enabled = false;
                        Bt_Stop.Enabled = false;
                        Bt_Save_Records.Enabled = false;
                    }
                    // Assigned after the comparison above, so that comparison sees the previous
                    // path.
                    str_repeat_file_path = dlg.FileName;
                    Tb_Path.Text = dlg.FileName;
                }
            }

            // Both branches keep Tb_Path in step with the chosen file, so this checks the file for
            // the current mode.
            if (File.Exists(Tb_Path.Text))
                Grb_Control.Enabled = true;
            else
                Grb_Control.Enabled = false;
        }

        /// <summary>
        /// One button cycles through Start, Pause and Resume by caption. For example, in record
        /// mode "Start Record" calls StartRecord, which sets the caption to "Pause Record"; the
        /// next click pauses and sets "Resume Record"; then the caption returns to "Pause Record".
        /// Only Stop puts "Start Record" back.
        /// </summary>
        private void Bt_Start_Pause_Click(object sender, EventArgs e)
        {
            if (Str_Mode == "record")
            {
                if (Bt_Start_Pause.Text == "Start Record")
                {
                    if (bl_is_saved == false)
                    {
                        if (ListB_Command.Items.Count == 0)
                        {
                            // ClearBuffer also empties str_temp_command, so the first new command
                            // gets index 0.
                            ClearBuffer();
                            StartRecord();
                        }
                        else
                        {
                            // A first row containing "Save Done!" or "save failed" is a status
                            // message, not a recording, so a new record starts without asking.
                            string str = ListB_Command.Items[0].ToString();
                            if ((str.IndexOf("save failed", StringComparison.OrdinalIgnoreCase) != -1))
                            {
                                ClearBuffer();
                                StartRecord();
                            }
                            else if (str.IndexOf("save done", StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                ClearBuffer();
                                StartRecord();
                            }
                            else
                            {
                                // OK clears the list, str_temp_command and strarr_record_command
                                // before recording, so the unsaved commands are discarded and
                                // indexes start again at 0.
                                if (MessageBox.Show("Records are not saved, do you want to clean up and start to new record?\r\nClick 'OK' to Clean up old Records and Start new record", "Warning",
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                                {
                                    ClearBuffer();
                                    StartRecord();
                                }
                                else
                                {
                                    // Cancel leaves the old records in place and offers Save for
                                    // them again.
                                    Bt_Save_Records.Enabled = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        ClearBuffer();
                        StartRecord();
                    }
                }
                else if (Bt_Start_Pause.Text == "Pause Record")
                {
                    PauseRecord();
                }
                else if (Bt_Start_Pause.Text == "Resume Record")
                {
                    ResumeRecord();
                }
            }
            else if (Str_Mode == "repeat")
            {
                if (Bt_Start_Pause.Text == "Start Repeat")
                {
                    // bl_is_saved is only true after a successful save, and Start is only enabled
                    // after a fresh load. After a load, ClearBuffer clears bl_is_saved, so this
                    // prompt appears on the first start after every load.
                    if ((bl_is_saved == false) || (Bt_Save_Records.Enabled == true))
                    {
                        // StartRepeat keeps the loaded list and overwrites each row's text, status
                        // and data as its step runs. Rows that are not reached keep what they
                        // already had.
                        if (MessageBox.Show("Data is not saved, do you want to clean up and start to new repeat?\r\nClick 'OK' to Clean up old Records and Start new repeat", "Warning",
                                  MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                        {
                            StartRepeat();
                        }
                    }
                    else
                    {
                        StartRepeat();
                    }
                }
                else if (Bt_Start_Pause.Text == "Pause Repeat")
                {
                    PauseRepeat();
                }
                else if (Bt_Start_Pause.Text == "Resume Repeat")
                {
                    ResumeRepeat();
                }
            }
            else
            {
                // Reached only while Str_Mode is still "", that is, before either radio button has
                // been checked.
                MessageBox.Show("Please Select Function!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// StopRecord and StopRepeat leave Bt_Stop alone, so it is switched off here after either
        /// one.
        /// </summary>
        private void Bt_Stop_Click(object sender, EventArgs e)
        {
            if (Str_Mode == "record")
            {
                StopRecord();
                Bt_Stop.Enabled = false;
            }
            else if (Str_Mode == "repeat")
            {
                StopRepeat();
                Bt_Stop.Enabled = false;
            }
        }

        /// <summary>
        /// Only record mode is handled; selection changes in repeat mode, which happen on every
        /// step, do nothing here. The first row disables Move Up and the last row disables Move
        /// Down, so the move handlers are not offered an impossible move.
        /// </summary>
        private void ListB_Command_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Str_Mode == "record"
                && ListB_Command.SelectedItem != null
                && ListB_Command.SelectedItem.ToString() != "Save Done!"
                && bl_is_saving == false
                && bl_is_recording == false)
            {
                if (ListB_Command.SelectedIndex > -1)
                {
                    Bt_Delete.Enabled = true;

                    if (ListB_Command.SelectedIndex == 0)
                    {
                        Bt_Move_Up.Enabled = false;
                        Bt_Move_Down.Enabled = true;
                    }
                    else if (ListB_Command.SelectedIndex == ListB_Command.Items.Count - 1)
                    {
                        Bt_Move_Up.Enabled = true;
                        Bt_Move_Down.Enabled = false;
                    }
                    else
                    {
                        Bt_Move_Up.Enabled = true;
                        Bt_Move_Down.Enabled = true;
                    }
                }
                else
                {
                    Bt_Delete.Enabled = false;
                    Bt_Move_Up.Enabled = false;
                    Bt_Move_Down.Enabled = false;
                }
            }
        }

        /// <summary>
        /// A ListBox's Text is the text of the selected row, so it becomes empty when the selection
        /// is cleared. At that point the edit buttons and Save are switched off in record mode.
        /// </summary>
        private void ListB_Command_TextChanged(object sender, EventArgs e)
        {
            if (Str_Mode == "record")
            {
                if (ListB_Command.Text == null || ListB_Command.Text == "")
                {
                    Bt_Delete.Enabled = false;
                    Bt_Move_Up.Enabled = false;
                    Bt_Move_Down.Enabled = false;
                    Bt_Save_Records.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Resets the per-mode buffers and always marks the data as unsaved. Callers that show
        /// "Save Done!" add that row after calling this.
        /// </summary>
        private void ClearBuffer()
        {
            // Cleared in every mode, including when Str_Mode is "", where nothing else is reset.
            bl_is_saved = false;
            if (Str_Mode == "record")
            {
                ListB_Command.Items.Clear();
                str_temp_command = "";
                strarr_record_command = null;
                Bt_Delete.Enabled = false;
                Bt_Move_Up.Enabled = false;
                Bt_Move_Down.Enabled = false;
            }
            else if (Str_Mode == "repeat")
            {
                ListB_Command.Items.Clear();
                strarr_repeat_records = null;
                strarr_repeat_data = null;
                // Recorded commands are dropped on entering repeat mode as well, so records from
                // record mode do not carry over.
                strarr_record_command = null;
                strarr_repeat_status = null;
                Tb_Breakpoint.Text = "";
                Tb_Breakpoint.Enabled = false;
                Tb_Delay.Text = "";
                Tb_Delay.Enabled = false;
            }
        }

        /// <summary>
        /// Record mode first parses the recorded string (GetRecords) and then writes it
        /// (SaveRecords). Repeat mode writes the run results directly. Only the branch matching
        /// Str_Mode runs, because the mode is fixed while the save is in progress.
        /// </summary>
        private void Bt_Save_Click(object sender, EventArgs e)
        {
            Doing("Saving");
            // Set after Doing and before any list change, so the selection changes made by
            // SaveRecords do not enable the edit buttons.
            bl_is_saving = true;
            if (Str_Mode == "record")
            {
                // GetRecords also returns 1 when there is nothing to parse. SaveRecords then
                // leaves int_return at 0 because the array is null, and the "Save Records Failed"
                // message is shown.
                if (GetRecords() == 1)
                {
                    if (SaveRecords() == 1)
                    {
                        // The list is cleared after a successful save and replaced with a single
                        // status row. The selection handler ignores that row so it cannot be
                        // edited.
                        ClearBuffer();
                        ListB_Command.Items.Add("Save Done!");
                        Bt_Save_Records.Enabled = false;
                    }
                    else
                    {
                        MessageBox.Show("Save Records Failed, please try again or Start new Record!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("Get Records Failed, please try again or Start new Record!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            if (Str_Mode == "repeat")
            {
                // On success, ClearBuffer drops the list and the status/data arrays, so Start is
                // turned off and Load is offered again; a new run needs a fresh load.
                if (SaveRepeatData() == 1)
                {
                    ClearBuffer();
                    ListB_Command.Items.Add("Save Done!");
                    Bt_Save_Records.Enabled = false;
                    Bt_Start_Pause.Enabled = false;
                    Bt_Load_Records.Enabled = true;
                }
                else
                {
                    MessageBox.Show("Save Repeat Data Failed, please try again or Start new Record!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            Done();
            // bl_is_saving is cleared only at the very end, so the selection changes made during
            // the save do not switch the edit buttons on.
            bl_is_saving = false;
        }

        /// <summary>
        /// Mode buttons, path and Browse are locked while recording so that every incoming command
        /// belongs to one file and mode. Save stays off until StopRecord turns it on.
        /// </summary>
        private void StartRecord()
        {
            Bt_Start_Pause.Image = global::Records_Repeat.Properties.Resources.pause;
            Bt_Start_Pause.Text = "Pause Record";

            Rb_Record.Enabled = false;
            Rb_Repeat.Enabled = false;
            Tb_Path.Enabled = false;
            Bt_Browse.Enabled = false;
            Bt_Stop.Enabled = true;
            Bt_Save_Records.Enabled = false;

            // The recording flag only changes when a listener is attached. Without a subscriber,
            // bl_is_recording stays false and the list stays editable.
            if (recordevent != null)
            {
                bl_is_recording = true;
                recordevent(true);
            }
        }

        /// <summary>
        /// Only the caption, image and recording flag change; the mode, path and Browse controls
        /// stay locked and Stop stays enabled.
        /// </summary>
        private void PauseRecord()
        {
            Bt_Start_Pause.Image = global::Records_Repeat.Properties.Resources.start;
            Bt_Start_Pause.Text = "Resume Record";
            if (recordevent != null)
            {
                bl_is_recording = false;
                recordevent(false);
            }
        }

        private void ResumeRecord()
        {
            Bt_Start_Pause.Image = global::Records_Repeat.Properties.Resources.pause;
            Bt_Start_Pause.Text = "Pause Record";

            if (recordevent != null)
            {
                bl_is_recording = true;
                recordevent(true);
            }
        }

        /// <summary>
        /// Puts the caption back to "Start Record" and unlocks mode switching and the path, undoing
        /// what StartRecord locked.
        /// </summary>
        private void StopRecord()
        {
            Bt_Start_Pause.Image = global::Records_Repeat.Properties.Resources.start;
            Bt_Start_Pause.Text = "Start Record";

            Rb_Record.Enabled = true;
            Rb_Repeat.Enabled = true;
            Tb_Path.Enabled = true;
            Bt_Browse.Enabled = true;

            if (recordevent != null)
            {
                bl_is_recording = false;
                recordevent(false);
            }

            // Save is offered only after Stop, which is what moves a recording into the state
            // where it can be saved.
            Bt_Save_Records.Enabled = true;
        }

        /// <summary>
        /// Public entry point for recorded commands; only command[0] and command[1] are read, so
        /// the array needs at least two elements. Nothing here checks bl_is_recording or Str_Mode,
        /// so every call adds a row.
        /// </summary>
        public void WriteCommand(string[] command)
        {
            // Counts the entries already stored. Example: after two calls the string is
            // "a---b///c---d///", which splits into two pieces, so the new row gets index 2.
            // Deleting rows does not change this string, so numbering keeps counting past deleted
            // rows.
            int int_item_count = str_temp_command.Split(new string[] { "///" }, StringSplitOptions.RemoveEmptyEntries).Length;
            // The list text is the zero-based arrival index padded to width 4, then a comma, then
            // command[1]. Example: the fourth command gives "   3,...". SaveRecords parses this
            // prefix back to find the stored record, so the format must stay in step with that
            // parse.
            ListB_Command.Items.Add(int_item_count.ToString().PadLeft(4, ' ') + "," + command[1]);
            // Entries are built up as "c0---c1///" and split back apart in GetRecords. A command
            // part that itself contains "---" or "///" would throw the split out of line.
            str_temp_command = str_temp_command + command[0] + "---" + command[1] + "///";
        }

        /// <summary>
        /// Only the list row is removed. Its entry stays in str_temp_command, so the numbers at the
        /// start of the remaining rows still point at the right records, and SaveRecords skips the
        /// removed one because no row refers to it.
        /// </summary>
        private void Bt_Delete_Click(object sender, EventArgs e)
        {
            int index = ListB_Command.SelectedIndex;
            if (index > -1)
            {
                ListB_Command.Items.RemoveAt(index);
                // Once the list is empty, ClearBuffer also resets str_temp_command, so numbering
                // starts again at 0.
                if (ListB_Command.Items.Count == 0)
                {
                    ClearBuffer();
                }
                // Keeps the selection at the same position when rows remain below it; otherwise it
                // moves to the new last row, or to -1 when the list is empty.
                if (index < ListB_Command.Items.Count - 1)
                {
                    // Example: with five rows, deleting row 1 leaves four and 1 < 3, so row 1 is
                    // selected; deleting row 3 of four leaves three and 3 < 2 fails, so row 2 is
                    // selected.
                    ListB_Command.SelectedIndex = index;
                }
                else
                {
                    ListB_Command.SelectedIndex = ListB_Command.Items.Count - 1;
                }
            }
        }

        private void Bt_Move_Up_Click(object sender, EventArgs e)
        {
            int index = ListB_Command.SelectedIndex;

            // Row 0 cannot move up, so nothing happens there.
            if (index > 0)
            {
                // The item is inserted above first and then the old copy, now shifted one place
                // down to index+1, is removed.
                ListB_Command.Items.Insert(index - 1, ListB_Command.SelectedItem);
                // Example with rows A, B, C and B selected at 1: inserting B at 0 gives B, A, B,
                // C; removing index 2 gives B, A, C; then row 0 is selected.
                ListB_Command.Items.RemoveAt(index + 1);
                ListB_Command.SelectedIndex = index - 1;
            }
        }

        private void Bt_Move_Down_Click(object sender, EventArgs e)
        {
            int index = ListB_Command.SelectedIndex;

            if (index < ListB_Command.Items.Count - 1)
            {
                // The copy is inserted two places down so that it lands right after the next item.
                // Removing the original at index then shifts it into index+1. At index -1 (no
                // selection) this inserts null at 1 and throws.
                ListB_Command.Items.Insert(index + 2, ListB_Command.SelectedItem);
                // Example with rows A, B, C and A selected at 0: inserting A at 2 gives A, B, A,
                // C; removing index 0 gives B, A, C; then row 1 is selected.
                ListB_Command.Items.RemoveAt(index);
                ListB_Command.SelectedIndex = index + 1;
            }
        }

        /// <summary>
        /// Rebuilds strarr_record_command from str_temp_command in arrival order, so row i of the
        /// array matches list prefix i. It runs before SaveRecords, which looks records up by those
        /// prefixes.
        /// </summary>
        private int GetRecords()
        {
            try
            {
                // An empty list or an empty string leaves strarr_record_command as it was (null
                // after ClearBuffer), and the method still reports success.
                if (ListB_Command.Items.Count > 0 && str_temp_command != "")
                {
                    string[] str_split_temp4 = { "///" };
                    string[] str_split_temp3 = { "---" };
                    // TrimEnd('/') already strips every trailing slash, so the second and third
                    // calls do nothing; the Split below also drops empty entries, so a trailing
                    // "///" separator would never produce an extra row.
                    str_temp_command = str_temp_command.TrimEnd('/').TrimEnd('/').TrimEnd('/');
                    string[] str_split_temp2 = str_temp_command.Split(str_split_temp4, StringSplitOptions.RemoveEmptyEntries);
                    // The height is the number of stored entries, including rows deleted from the
                    // list, so every prefix number still left in the list is a valid row.
                    strarr_record_command = new string[str_split_temp2.Length, 2];
                    for (int i = 0; i < str_split_temp2.Length; i++)
                    {
                        // Each recorded entry is split on "---" into two cells: the part before
                        // the separator goes to column 0 and the part after goes to column 1. An
                        // entry without "---" throws IndexOutOfRange at [1], which the catch turns
                        // into a return of 0.
                        strarr_record_command[i, 0] = str_split_temp2[i].Split(str_split_temp3, StringSplitOptions.RemoveEmptyEntries)[0];
                        // Example: the entry "a,b---c" gives "a,b" in column 0 and "c" in column
                        // 1. SaveRecords later splits each column on commas.
                        strarr_record_command[i, 1] = str_split_temp2[i].Split(str_split_temp3, StringSplitOptions.RemoveEmptyEntries)[1];
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Get Record Failed!\r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// Returns 1 only when the file opens and every row's write returns 1, and it stops at the
        /// first other result. Close runs after the loop whenever the array is non-null, even if
        /// OpenFile did not return 1.
        /// </summary>
        private int SaveRecords()
        {
            int int_return = 0;
            try
            {
                // A null array leaves int_return at 0, so the save is reported as failed and
                // bl_is_saved is cleared.
                if (strarr_record_command != null)
                {
                    int_return = Cls_Records_Repeat.OpenFile(str_record_file_path);
                    if (int_return == 1)
                    {
                        // Taken once before the loop. The loop only changes the selection, never
                        // the items, so the count stays valid.
                        int int_getitems_count = ListB_Command.Items.Count;
                        for (int i = 0; i < int_getitems_count; i++)
                        {
                            // Selecting each row in turn also fires SelectedIndexChanged.
                            // bl_is_saving is true for the whole save, so those events do not
                            // re-enable the edit buttons.
                            ListB_Command.SelectedIndex = i;
                            // The number before the first comma of a list item is the original
                            // recording index, not the current row. After Move Up/Down or Delete,
                            // the loop still writes rows in on-screen order, but each row pulls
                            // its data from strarr_record_command by that stored index. Example:
                            // the item "   2,xyz" shown in row 0 writes record 2 first.
                            int int_index = Convert.ToInt32((ListB_Command.SelectedItem.ToString().Split(',')[0]).Trim());
                            // Each stored half is split on commas into its own array before it is
                            // passed on; the result decides whether the loop continues.
                            int_return = Cls_Records_Repeat.WriteDownCommand(str_record_file_path,
                                                                             strarr_record_command[int_index, 0].Split(','),
                                                                             strarr_record_command[int_index, 1].Split(','));
                            if (int_return != 1)
                            {
                                break;
                            }
                        }
                    }
                    // Called whenever the array is non-null, whatever OpenFile returned.
                    Cls_Records_Repeat.Close(str_record_file_path);
                }

                // bl_is_saved follows the write result, and Bt_Save_Click clears it again through
                // ClearBuffer on success.
                if (int_return == 1)
                {
                    bl_is_saved = true;
                }
                else
                {
                    bl_is_saved = false;
                }

                return int_return;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Saving Failed!\r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// Bt_Hide is turned off for the duration of the load and back on at the end, including
        /// when the prompt is cancelled.
        /// </summary>
        private void Bt_Load_Records_Click(object sender, EventArgs e)
        {
            Bt_Hide.Enabled = false;
            if (Str_Mode == "repeat")
            {
                // An enabled Save button means a run produced results that have not been written
                // yet. Either that or an unsaved state triggers the confirmation before anything
                // is overwritten.
                if ((bl_is_saved == false) || (Bt_Save_Records.Enabled == true))
                {
                    if (MessageBox.Show("Data is not saved, do you want to clean up and Load new records?\r\nClick 'OK' to Clean up old Records and Load new Records", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        Doing("Loading");
                        // The order is: read the file into Cls_Records_Repeat's static arrays,
                        // clear this control's buffers, then copy those arrays into the list. If
                        // the read fails, the current list stays on screen.
                        if (ReadRecords() == 1)
                        {
                            // Buffers are cleared only after ReadRecords succeeds, so a failed
                            // read keeps the current list.
                            ClearBuffer();
                            // On a LoadRecords failure none of the run controls are switched on
                            // here, and Load stays enabled so the user can try again.
                            if (LoadRecords() == 1)
                            {
                                Bt_Load_Records.Enabled = false;
                                Tb_Breakpoint.Enabled = true;
                                Tb_Delay.Enabled = true;
                                Bt_Start_Pause.Enabled = true;
                                Bt_Stop.Enabled = false;
                                Bt_Save_Records.Enabled = false;
                            }
                        }
                        else
                        {
                            MessageBox.Show("Load Records Failed, please try again or Select new File!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        Done();
                    }
                }
                else
                {
                    Doing("Loading");
                    if (ReadRecords() == 1)
                    {
                        ClearBuffer();
                        if (LoadRecords() == 1)
                        {
                            Bt_Load_Records.Enabled = false;
                            Tb_Breakpoint.Enabled = true;
                            Tb_Delay.Enabled = true;
                            Bt_Start_Pause.Enabled = true;
                            Bt_Stop.Enabled = false;
                            Bt_Save_Records.Enabled = false;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Load Records Failed, please try again or Select new File!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    Done();
                }
            }
            Bt_Hide.Enabled = true;
        }

        /// <summary>
        /// Returns ReadCommand's result only when OpenFile returned 1; otherwise it returns
        /// OpenFile's result. Close is called in both cases unless an exception occurs, and an
        /// exception yields 0.
        /// </summary>
        private int ReadRecords()
        {
            int int_return = 0;
            try
            {
                int_return = Cls_Records_Repeat.OpenFile(str_repeat_file_path);
                if (int_return == 1)
                {
                    int_return = Cls_Records_Repeat.ReadCommand(str_repeat_file_path);
                }
                Cls_Records_Repeat.Close(str_repeat_file_path);
                return int_return;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Read Records Failed!\r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// Reads Cls_Records_Repeat.StrArr_Command after ReadRecords has filled it, so it depends
        /// on being called only after a successful read.
        /// </summary>
        private int LoadRecords()
        {
            try
            {
                // The list and the status/data arrays are sized from the loaded command set, so
                // they stay index-aligned with StrArr_Command and StrArr_Title. The repeat code
                // relies on this.
                strarr_repeat_records = Cls_Records_Repeat.StrArr_Command;
                for (int i = 0; i < strarr_repeat_records.Length; i++)
                {
                    // Example: command 7 with text " a,b " becomes the row "   7,a,b". Trim only
                    // affects the displayed text; the run code splits the untrimmed StrArr_Command
                    // entry.
                    ListB_Command.Items.Add(((i).ToString()).PadLeft(4, ' ') + "," + strarr_repeat_records[i].Trim());
                }
                // Sized from the list count after the add loop, which equals the number of
                // commands because ClearBuffer emptied the list first.
                strarr_repeat_data = new string[ListB_Command.Items.Count];
                strarr_repeat_status = new string[ListB_Command.Items.Count];
                // Both arrays have one slot per row, so a step index from the list is a valid
                // index into them.
                for (int i = 0; i < strarr_repeat_data.Length; i++)
                {
                    // "DATA" and "NON" are the placeholders written back for any step that never
                    // runs.
                    strarr_repeat_data[i] = "DATA";
                    strarr_repeat_status[i] = "NON";
                }
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Loading Failed!\r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the test reads (not a digit and not backspace) or
        /// Enter. Example: 'a' is swallowed, '5' and backspace pass, and Enter is swallowed even
        /// though it fails the first test.
        /// </summary>
        private void Tb_Breakpoint_KeyPress(object sender, KeyPressEventArgs e)
        {

            string chkNum = "0123456789";
            // Only digits and backspace (8) get through; Enter (13) is swallowed as well. Pasted
            // text can get past this filter; the text-changed handler then rejects it.
            if ((chkNum.IndexOf(e.KeyChar.ToString()) == -1) && (e.KeyChar != 8) || (e.KeyChar == 13))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The stored value is compared with the zero-based step index, so typing 3 pauses after
        /// the row "   3", which is the fourth step. With ten rows, 9 is accepted and 10 is
        /// rejected.
        /// </summary>
        private void Tb_Breakpoint_TextChanged(object sender, EventArgs e)
        {
            if (Tb_Breakpoint.Text.Trim() == "")
            {
                int_repeat_breakpoint = -1;
                return;
            }
            else if (Tb_Breakpoint.Text.Trim() == "0")
            {
                int_repeat_breakpoint = -1;
                MessageBox.Show("Breakpoint should be >0 !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Clearing the text fires this handler again, and the empty branch then sets -1.
                Tb_Breakpoint.Text = "";
                Tb_Breakpoint.Focus();
                return;
            }
            // Text that does not parse as an Int32 (pasted text or a 10-digit value above the
            // maximum) is rejected in the same way as an out-of-range value.
            bool bl_parsed = int.TryParse(Tb_Breakpoint.Text.Trim(), out int_repeat_breakpoint);
            // The breakpoint has to be a real step index, from 1 to count-1. A value equal to or
            // above the row count is rejected and the box is cleared, which fires this handler
            // again with empty text and resets the breakpoint to -1.
            if (!bl_parsed || int_repeat_breakpoint >= ListB_Command.Items.Count)
            {
                MessageBox.Show("Breakpoint is overflow !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Tb_Breakpoint.Text = "";
                Tb_Breakpoint.Focus();
            }
        }

        private void Tb_Delay_KeyPress(object sender, KeyPressEventArgs e)
        {
            string chkNum = "0123456789";
            if ((chkNum.IndexOf(e.KeyChar.ToString()) == -1) && (e.KeyChar != 8) || (e.KeyChar == 13))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Text maps to int_repeat_delay as follows: empty or "1" gives 0, the untimed loop; "0" is
        /// rejected and cleared, and the clear re-enters this handler and sets 0; any other number
        /// is a delay in ms. Example: "200" gives a 250 ms timer interval in StartRepeat.
        /// </summary>
        private void Tb_Delay_TextChanged(object sender, EventArgs e)
        {
            if (Tb_Delay.Text.Trim() == "")
            {
                int_repeat_delay = 0;
                return;
            }
            else if (Tb_Delay.Text == "0")
            {
                MessageBox.Show("Delay Time should be >0 !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Tb_Delay.Text = "";
                Tb_Delay.Focus();
                return;
            }
            else if (Tb_Delay.Text == "1")
            {
                // A 1 ms delay is treated as no delay, so "1" selects the untimed loop rather than
                // a timer.
                int_repeat_delay = 0;
                return;
            }
            // Any other value becomes the timer delay in milliseconds. Text that does not parse as
            // an Int32 (pasted text or a 10-digit value above the maximum) is rejected and cleared.
            if (!int.TryParse(Tb_Delay.Text.Trim(), out int_repeat_delay))
            {
                MessageBox.Show("Delay Time is overflow !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Tb_Delay.Text = "";
                Tb_Delay.Focus();
            }
        }

        /// <summary>
        /// Raises SetRepeatMode(true), locks the mode, path and parameter controls, and then
        /// branches on int_repeat_delay. In timed mode only step 0 runs here and the rest run from
        /// Timer_Repeat ticks. In untimed mode the whole run happens inside this call on the UI
        /// thread.
        /// </summary>
        private void StartRepeat()
        {
            Bt_Hide.Enabled = false;
            Doing("Running");
            if (repeatevent != null)
            {
                repeatevent(true);
            }
            Bt_Start_Pause.Image = global::Records_Repeat.Properties.Resources.pause;
            Bt_Start_Pause.Text = "Pause Repeat";
            Rb_Record.Enabled = false;
            Rb_Repeat.Enabled = false;
            Tb_Path.Enabled = false;
            Bt_Browse.Enabled = false;
            Tb_Breakpoint.Enabled = false;
            Tb_Delay.Enabled = false;
            Bt_Stop.Enabled = true;

            // Row 0 is selected before anything runs so that the first tick, which advances from
            // the selection, runs row 1.
            ListB_Command.SelectedIndex = 0;

            int int_return = 0;
            if (int_repeat_delay != 0)
            {
                // Timed mode. Step 0 runs now and each later step runs on a Timer_Repeat tick,
                // with the interval set to the delay plus 50 ms. Example: a delay of 200 gives a
                // 250 ms interval, and the inner timer gets 100.
                Timer_Repeat.Interval = (int)Math.Min((long)int_repeat_delay + 50, int.MaxValue);
                // Timer intervals must be positive, so Math.Max keeps this at 1 or more. Example:
                // a delay of 2 gives 1, and a delay of 3 also gives 1 because of integer division.
                Timer_Repeat_Inner.Interval = Math.Max(int_repeat_delay / 2, 1);
                ListB_Command.SelectedIndex = 0;

                // Arguments come from Cls_Records_Repeat.StrArr_Command, not from the list text.
                // So the list items can be rewritten with "Done,"/"Failed," prefixes without
                // changing what gets sent.
                int_return = Cls_Command_List.RunCommand(Cls_Records_Repeat.StrArr_Command[0].Split(','));
                // The row text comes from element 1 of SetRepeatData's result, while the saved
                // data value is read from Cls_Command_List.Str_Repeat_Data right after that call.
                string repeat_data = Cls_Command_List.SetRepeatData(Cls_Records_Repeat.StrArr_Title[0].Split(','), Cls_Records_Repeat.StrArr_Command[0].Split(','))[1];
                strarr_repeat_data[0] = Cls_Command_List.Str_Repeat_Data;

                // Only a result of exactly 1 counts as success; any other value marks the row as
                // failed and is passed to ErrorcodeControl.
                if (int_return == 1)
                {
                    // Step 0's prefix is built by hand as "   0". Later steps get their width from
                    // PadLeft(4), which gives the same four characters.
                    ListB_Command.Items[0] = "Done,   0," + repeat_data;
                    strarr_repeat_status[0] = "DONE";
                    // With a single loaded command, step 0 is also the last step, so the run stops
                    // here and the timer is never started.
                    if (ListB_Command.Items.Count - 1 == 0)
                    {
                        StopRepeat();
                    }
                    else
                    {
                        // The timer starts only after step 0 has succeeded, so the first tick, one
                        // interval later, runs step 1.
                        Timer_Repeat.Start();
                    }
                }
                else
                {
                    ListB_Command.Items[0] = "Failed,   0," + repeat_data;
                    strarr_repeat_status[0] = "FAILED";
                    // PauseRepeat is called here before the count check and may be called again
                    // below. A repeated call only sets the same UI state again.
                    PauseRepeat();
                    if (ListB_Command.Items.Count - 1 == 0)
                    {
                        StopRepeat();
                    }
                    else
                    {
                        PauseRepeat();
                    }
                    // Field 7 of the comma-separated command is passed as the first argument to
                    // ErrorcodeControl, so every stored command needs at least eight fields.
                    ErrorcodeControl(Cls_Records_Repeat.StrArr_Command[0].Split(',')[7], int_return, Cls_Command_List.ByteArr_Error);
                }
            }
            else
            {
                // Zero-delay mode. Every step runs in a loop on the UI thread and returns only on
                // the last step, a failure, or the breakpoint. bl_is_pause is never set anywhere
                // in this class, so that check never ends the loop early here.
                for (int i = 0; i < Cls_Records_Repeat.StrArr_Command.Length; i++)
                {
                    // Each iteration runs one step to completion before the next starts.
                    if (bl_is_pause == true)
                    {
                        break;
                    }
                    else
                    {
                        // Selecting each row highlights the running step and records where the run
                        // got to; ResumeRepeat continues from that selection after a pause.
                        ListB_Command.SelectedIndex = i;
                        int_return = Cls_Command_List.RunCommand(Cls_Records_Repeat.StrArr_Command[i].Split(','));
                        string repeat_data = Cls_Command_List.SetRepeatData(Cls_Records_Repeat.StrArr_Title[i].Split(','), Cls_Records_Repeat.StrArr_Command[i].Split(','))[1];
                        strarr_repeat_data[i] = Cls_Command_List.Str_Repeat_Data;

                        if (int_return == 1)
                        {
                            ListB_Command.Items[i] = "Done," + (i).ToString().PadLeft(4, ' ') + "," + repeat_data;
                            strarr_repeat_status[i] = "DONE";
                            // The last-row test comes before the breakpoint test. For example,
                            // with five rows and breakpoint 4, step 4 stops the run rather than
                            // pausing it.
                            if (i == ListB_Command.Items.Count - 1)
                            {
                                StopRepeat();
                                break;
                            }
                            else if (i == int_repeat_breakpoint)
                            {
                                PauseRepeat();
                                break;
                            }
                            else
                            {
                                // int_repeat_delay is always 0 on this path, so this sleep does
                                // not wait.
                                Thread.Sleep(int_repeat_delay);
                            }
                        }
                        else
                        {
                            ListB_Command.Items[i] = "Failed," + (i).ToString().PadLeft(4, ' ') + "," + repeat_data;
                            strarr_repeat_status[i] = "FAILED";
                            // A failure on the last row stops the run; anywhere else it pauses
                            // with the failed row selected.
                            if (i == ListB_Command.Items.Count - 1)
                            {
                                StopRepeat();
                            }
                            else
                            {
                                PauseRepeat();
                            }
                            ErrorcodeControl(Cls_Records_Repeat.StrArr_Command[i].Split(',')[7], int_return, Cls_Command_List.ByteArr_Error);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The breakpoint and delay boxes are re-enabled so they can be changed before Resume. Mode
        /// switching, path and Browse stay locked, and Stop stays enabled.
        /// </summary>
        private void PauseRepeat()
        {
            // Stopping the timer here is what ends timed mode; the caller breaks out of the
            // untimed loop itself.
            Timer_Repeat.Stop();
            // Re-enabled because a paused run is not in progress; StartRepeat and ResumeRepeat
            // turn it off again.
            Bt_Hide.Enabled = true;
            Doing("Pause");
            if (repeatevent != null)
            {
                repeatevent(false);
            }
            Bt_Start_Pause.Image = global::Records_Repeat.Properties.Resources.start;
            Bt_Start_Pause.Text = "Resume Repeat";
            Tb_Breakpoint.Enabled = true;
            Tb_Delay.Enabled = true;
        }

        /// <summary>
        /// Reads int_repeat_delay again, so a pause can switch between timed and untimed replay.
        /// Example: after pausing a 200 ms run and clearing the delay box, Resume runs the
        /// remaining steps in the untimed loop.
        /// </summary>
        private void ResumeRepeat()
        {
            Bt_Hide.Enabled = false;
            Doing("running");
            if (repeatevent != null)
            {
                repeatevent(true);
            }
            Bt_Start_Pause.Image = global::Records_Repeat.Properties.Resources.pause;
            Bt_Start_Pause.Text = "Pause Repeat";
            Tb_Breakpoint.Enabled = false;
            Tb_Delay.Enabled = false;
            int int_return = 0;
            // Resume carries on from the step after the selected row. PauseRepeat leaves the
            // selection on the last step that ran, so no step is repeated.
            int index = ListB_Command.SelectedIndex;
            // Timed resume runs one step here and then hands over to Timer_Repeat, like
            // StartRepeat does for step 0.
            if (int_repeat_delay != 0)
            {
                // The long cast keeps the addition from wrapping. Example: a delay of 2147483647
                // plus 50 exceeds int.MaxValue, so Math.Min clamps the interval to int.MaxValue
                // instead of letting it go negative.
                Timer_Repeat.Interval = (int)Math.Min((long)int_repeat_delay + 50, int.MaxValue);
                Timer_Repeat_Inner.Interval = Math.Max(int_repeat_delay / 2, 1);
                // Example: a pause at breakpoint 3 leaves row 3 selected, so Resume runs row 4.
                // After a failure pause the failed row is the one selected, so Resume goes on with
                // the row after it rather than rerunning it.
                ListB_Command.SelectedIndex = index + 1;
                int_return = Cls_Command_List.RunCommand(Cls_Records_Repeat.StrArr_Command[index + 1].Split(','));
                string repeat_data = Cls_Command_List.SetRepeatData(Cls_Records_Repeat.StrArr_Title[index + 1].Split(','), Cls_Records_Repeat.StrArr_Command[index + 1].Split(','))[1];
                strarr_repeat_data[index + 1] = Cls_Command_List.Str_Repeat_Data;
                if (int_return == 1)
                {
                    ListB_Command.Items[index + 1] = "Done," + (index + 1).ToString().PadLeft(4, ' ') + "," + repeat_data;
                    strarr_repeat_status[index + 1] = "DONE";
                    // Same order as the tick handler: the last row stops the run before the
                    // breakpoint is checked.
                    if (index + 1 == ListB_Command.Items.Count - 1)
                    {
                        StopRepeat();
                    }
                    else if (index + 1 == int_repeat_breakpoint)
                    {
                        PauseRepeat();
                    }
                    else
                    {
                        // The next tick advances from the row just selected, index + 1.
                        Timer_Repeat.Start();
                    }
                }
                else
                {
                    ListB_Command.Items[index + 1] = "Failed," + (index + 1).ToString().PadLeft(4, ' ') + "," + repeat_data;
                    strarr_repeat_status[index + 1] = "FAILED";
                    if (index + 1 == ListB_Command.Items.Count - 1)
                    {
                        StopRepeat();
                    }
                    else
                    {
                        PauseRepeat();
                    }
                    ErrorcodeControl(Cls_Records_Repeat.StrArr_Command[index + 1].Split(',')[7], int_return, Cls_Command_List.ByteArr_Error);
                }
            }
            else
            {
                // This loop has no sleep between steps, unlike the one in StartRepeat; since the
                // delay is 0 on this path, the behaviour is the same.
                for (int i = index + 1; i < Cls_Records_Repeat.StrArr_Command.Length; i++)
                {
                    if (bl_is_pause == true)
                    {
                        break;
                    }
                    else
                    {
                        // The steps run from index + 1 to the end unless a failure, the last row
                        // or the breakpoint breaks out.
                        ListB_Command.SelectedIndex = i;
                        int_return = Cls_Command_List.RunCommand(Cls_Records_Repeat.StrArr_Command[i].Split(','));
                        string repeat_data = Cls_Command_List.SetRepeatData(Cls_Records_Repeat.StrArr_Title[i].Split(','), Cls_Records_Repeat.StrArr_Command[i].Split(','))[1];
                        strarr_repeat_data[i] = Cls_Command_List.Str_Repeat_Data;
                        if (int_return == 1)
                        {
                            ListB_Command.Items[i] = "Done," + (i).ToString().PadLeft(4, ' ') + "," + repeat_data;
                            strarr_repeat_status[i] = "DONE";
                            if (i == ListB_Command.Items.Count - 1)
                            {
                                StopRepeat();
                                break;
                            }
                            else if (i == int_repeat_breakpoint)
                            {
                                PauseRepeat();
                                break;
                            }
                        }
                        else
                        {
                            ListB_Command.Items[i] = "Failed," + (i).ToString().PadLeft(4, ' ') + "," + repeat_data;
                            strarr_repeat_status[i] = "FAILED";
                            if (i == ListB_Command.Items.Count - 1)
                            {
                                StopRepeat();
                            }
                            else
                            {
                                PauseRepeat();
                            }
                            ErrorcodeControl(Cls_Records_Repeat.StrArr_Command[i].Split(',')[7], int_return, Cls_Command_List.ByteArr_Error);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stops the timer, releases the locked controls and offers Load and Save. Start stays
        /// enabled with the arrays still loaded, so the next Start runs every step again from row
        /// 0.
        /// </summary>
        private void StopRepeat()
        {
            // Stopping the timer here ends timed replay; in the untimed loops the caller breaks
            // out after this returns.
            Timer_Repeat.Stop();
            Bt_Hide.Enabled = true;
            Done();
            if (repeatevent != null)
            {
                repeatevent(false);
            }
            Bt_Start_Pause.Image = global::Records_Repeat.Properties.Resources.start;
            Bt_Start_Pause.Text = "Start Repeat";

            Rb_Record.Enabled = true;
            Rb_Repeat.Enabled = true;
            Tb_Path.Enabled = true;
            Bt_Browse.Enabled = true;
            Bt_Load_Records.Enabled = true;
            Tb_Breakpoint.Enabled = true;
            Tb_Delay.Enabled = true;
            // The selection goes back to row 0. A later Resume would start from row 1 rather than
            // from the row where the run stopped.
            ListB_Command.SelectedIndex = 0;
            Bt_Stop.Enabled = false;
            // Save is enabled after every run ends. Start and Load then treat this as unsaved
            // results.
            Bt_Save_Records.Enabled = true;
        }

        /// <summary>
        /// Each tick handles exactly one step, the row after the current selection, and exits; the
        /// timer keeps firing until StopRepeat or PauseRepeat stops it.
        /// </summary>
        private void Timer_Repeat_Tick(object sender, EventArgs e)
        {
            // Each tick runs the step after the current selection. If that step is the last one,
            // or it fails, or it hits the breakpoint, StopRepeat or PauseRepeat stops the timer.
            // Otherwise the timer keeps firing.
            int index = ListB_Command.SelectedIndex;
            int int_return = 0;
            // With no selection nothing runs, and the timer keeps ticking.
            if (index >= 0)
            {
                // The selection moves before the step runs, so even a failed step becomes the
                // cursor for a later Resume.
                ListB_Command.SelectedIndex = index + 1;
                int_return = Cls_Command_List.RunCommand(Cls_Records_Repeat.StrArr_Command[index+1].Split(','));
                string repeat_data = Cls_Command_List.SetRepeatData(Cls_Records_Repeat.StrArr_Title[index+1].Split(','), Cls_Records_Repeat.StrArr_Command[index+1].Split(','))[1];
                strarr_repeat_data[index + 1] = Cls_Command_List.Str_Repeat_Data;
                if (int_return == 1)
                {
                    ListB_Command.Items[index + 1] = "Done," + (index + 1).ToString().PadLeft(4, ' ') + "," + repeat_data;
                    strarr_repeat_status[index + 1] = "DONE";
                    // The run ends when the step just run is the last list row. The list holds
                    // exactly one row per loaded command, so the index never reaches past
                    // StrArr_Command.
                    if (index + 1 == ListB_Command.Items.Count - 1)
                    {
                        StopRepeat();
                    }
                    else if (index + 1 == int_repeat_breakpoint)
                    {
                        PauseRepeat();
                    }
                }
                else
                {
                    ListB_Command.Items[index + 1] = "Failed," + (index + 1).ToString().PadLeft(4, ' ') + "," + repeat_data;
                    strarr_repeat_status[index + 1] = "FAILED";
                    if (index + 1 == ListB_Command.Items.Count - 1)
                    {
                        StopRepeat();
                    }
                    else
                    {
                        PauseRepeat();
                    }
                    ErrorcodeControl(Cls_Records_Repeat.StrArr_Command[index + 1].Split(',')[7], int_return, Cls_Command_List.ByteArr_Error);
                }
            }
        }

        /// <summary>
        /// Handler for Timer_Repeat_Inner. Nothing in this class starts that timer; only its
        /// interval is set.
        /// </summary>
        private void Timer_Repeat_Inner_Tick(object sender, EventArgs e)
        {
            // After one DoEvents pass, int_delay_index becomes 1 and is never reset, so every
            // later tick just stops this timer.
            if (int_delay_index == 1)
            {
                Timer_Repeat_Inner.Stop();
            }
            else
            {
                Application.DoEvents();
                int_delay_index = 1;
            }
        }

        /// <summary>
        /// Writes the status and data arrays to the repeat file. Close is called whenever the data
        /// array exists, whatever OpenFile returned, and bl_is_saved follows the result.
        /// </summary>
        private int SaveRepeatData()
        {
            int int_return = 0;
            try
            {
                // The data array is null until LoadRecords runs and again after ClearBuffer, so
                // saving before a load reports failure.
                if (strarr_repeat_data != null)
                {
                    int_return = Cls_Records_Repeat.OpenFile(str_repeat_file_path);
                    if (int_return == 1)
                    {
                        int_return = Cls_Records_Repeat.WriteDownRepeatData(str_repeat_file_path, strarr_repeat_status, strarr_repeat_data);
                    }
                    Cls_Records_Repeat.Close(str_repeat_file_path);
                }

                if (int_return == 1)
                {
                    bl_is_saved = true;
                }
                else
                {
                    bl_is_saved = false;
                }

                return int_return;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Saving Failed!\r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// Shared loop body that starts at the selected row. Nothing in this class calls it.
        /// </summary>
        private void Repeating()
        {
            int int_return = 0;
            // Starts at the selected row itself rather than the row after it, which is where this
            // differs from ResumeRepeat.
            int index = ListB_Command.SelectedIndex;
            for (int i = index; i < Cls_Records_Repeat.StrArr_Command.Length; i++)
            {
                if (bl_is_pause == true)
                {
                    break;
                }
                else
                {
                    ListB_Command.SelectedIndex = i;
                    int_return = Cls_Command_List.RunCommand(Cls_Records_Repeat.StrArr_Command[i].Split(','));
                    string repeat_data = Cls_Command_List.SetRepeatData(Cls_Records_Repeat.StrArr_Title[i].Split(','), Cls_Records_Repeat.StrArr_Command[i].Split(','))[1];
                    strarr_repeat_data[i] = Cls_Command_List.Str_Repeat_Data;
                    if (int_return == 1)
                    {
                        ListB_Command.Items[i] = "Done," + (i).ToString().PadLeft(4, ' ') + "," + repeat_data;
                        strarr_repeat_status[i] = "DONE";
                        if (i == ListB_Command.Items.Count - 1)
                        {
                            StopRepeat();
                            break;
                        }
                        else if (i == int_repeat_breakpoint)
                        {
                            PauseRepeat();
                            break;
                        }
                        else
                        {
                            // Waits between successful steps on the UI thread for int_repeat_delay
                            // milliseconds.
                            Thread.Sleep(int_repeat_delay);
                        }
                    }
                    else
                    {
                        ListB_Command.Items[i] = "Failed," + (i).ToString().PadLeft(4, ' ') + "," + repeat_data;
                        strarr_repeat_status[i] = "FAILED";
                        if (i == ListB_Command.Items.Count - 1)
                        {
                            StopRepeat();
                        }
                        else
                        {
                            PauseRepeat();
                        }
                        ErrorcodeControl(Cls_Records_Repeat.StrArr_Command[i].Split(',')[7], int_return, Cls_Command_List.ByteArr_Error);
                        break;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Ignored while a save is in progress.
        /// </summary>
        private void Bt_Hide_Click(object sender, EventArgs e)
        {
            if (bl_is_saving == false)
            {
                if(this.Parent != null)
                {
                    // This assumes the direct parent is a Form. Placing the panel in any other
                    // container makes the cast throw.
                    Form form = (Form)this.Parent;
                    form.WindowState = FormWindowState.Minimized;
                }
            }
        }

        /// <summary>
        /// Writes a spreadsheet XML workbook holding one worksheet, "Command_Records", with a
        /// single empty row. Bt_Browse_Click calls it for each record file chosen, and SaveRecords
        /// later adds to that file.
        /// </summary>
        private void WriteXmlInfo(string path)
        {
            // The file is emptied first because OpenOrCreate on its own would leave old bytes
            // behind any shorter content written after them.
            File.WriteAllText(path, string.Empty);

            // The file is already empty here, so OpenOrCreate with write access starts writing at
            // position 0.
            FileStream MyFileStream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write);
            StreamWriter MyStreamWriter = new StreamWriter(MyFileStream);
            String Str_XmlInfo = "";
            // The timestamp parts are not zero-padded, so for example 9:05:03 is written as
            // "9:5:3" in Created.
            Str_XmlInfo = "<?xml version=\"1.0\"?>\r\n<?mso-application progid=\"Excel.Sheet\"?>\r\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"\r\nxmlns:o=\"urn:schemas-microsoft-com:office:office\"\r\nxmlns:x=\"urn:schemas-microsoft-com:office:excel\"\r\nxmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\r\n<DocumentProperties xmlns=\"urn:schemas-microsoft-com:office:office\">\r\n<Author>Jane.Doe</Author>\r\n<LastAuthor>Jane.Doe</LastAuthor>\r\n<Created>"
                            + System.DateTime.Now.Year + "-"
                            + System.DateTime.Now.Month + "-"
                            + System.DateTime.Now.Day + "T"
                            + System.DateTime.Now.Hour + ":"
                            + System.DateTime.Now.Minute + ":"
                            + System.DateTime.Now.Second
                            + "Z</Created>\r\n<Company>Finisar</Company>\r\n<Version>12.00</Version>\r\n</DocumentProperties>\r\n<ExcelWorkbook xmlns=\"urn:schemas-microsoft-com:office:excel\">\r\n<WindowHeight>6150</WindowHeight>\r\n<WindowWidth>11355</WindowWidth>\r\n<WindowTopX>360</WindowTopX>\r\n<WindowTopY>15</WindowTopY>\r\n<RefModeR1C1/>\r\n<ProtectStructure>False</ProtectStructure>\r\n<ProtectWindows>False</ProtectWindows>\r\n</ExcelWorkbook>\r\n<Styles>\r\n<Style ss:ID=\"Default\" ss:Name=\"Normal\">\r\n<Alignment ss:Vertical=\"Bottom\"/>\r\n<Borders/>\r\n<Font ss:FontName=\"Calibri\" x:Family=\"Swiss\" ss:Size=\"11\" ss:Color=\"#000000\"/>\r\n<Interior/>\r\n<NumberFormat/>\r\n<Protection/>\r\n</Style>\r\n</Styles>\r\n<Worksheet ss:Name=\"Command_Records\">\r\n<Table ss:ExpandedColumnCount=\"1\" ss:ExpandedRowCount=\"1\" x:FullColumns=\"1\"\r\nx:FullRows=\"1\" ss:DefaultRowHeight=\"15\">\r\n<Row ss:AutoFitHeight=\"0\"/>\r\n</Table>\r\n<WorksheetOptions xmlns=\"urn:schemas-microsoft-com:office:excel\">\r\n<PageSetup>\r\n<Header x:Margin=\"0.3\"/>\r\n<Footer x:Margin=\"0.3\"/>\r\n<PageMargins x:Bottom=\"0.75\" x:Left=\"0.7\" x:Right=\"0.7\" x:Top=\"0.75\"/>\r\n</PageSetup>\r\n<Unsynced/>\r\n<Selected/>\r\n<Panes>\r\n<Pane>\r\n<Number>3</Number>\r\n<ActiveRow>23</ActiveRow>\r\n<ActiveCol>2</ActiveCol>\r\n</Pane>\r\n</Panes>\r\n<ProtectObjects>False</ProtectObjects>\r\n<ProtectScenarios>False</ProtectScenarios>\r\n</WorksheetOptions>\r\n</Worksheet>\r\n</Workbook>";
            // WriteLine adds a line break after the closing Workbook tag.
            MyStreamWriter.WriteLine(Str_XmlInfo);
            MyStreamWriter.Flush();
            // Closing the writer also closes the underlying FileStream.
            MyStreamWriter.Close();
        }

        /// <summary>
        /// Only the designer container is disposed here; Timer_Repeat is disposed through the
        /// Disposed event handler wired in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout. It wires the Click, CheckedChanged and Load handlers; the constructor
        /// wires the rest. The record/repeat buttons and the breakpoint and delay boxes start
        /// hidden until a radio handler shows the set for its mode, and both numeric boxes have
        /// MaxLength 10, so a typed value can exceed Int32 and reach the TryParse branches.
        /// </summary>
        private void InitializeComponent()
        {
			this.Grb_Control = new System.Windows.Forms.GroupBox();
			this.Tb_Delay = new System.Windows.Forms.TextBox();
			this.Lb_Delay = new System.Windows.Forms.Label();
			this.Lb_BP = new System.Windows.Forms.Label();
			this.Tb_Breakpoint = new System.Windows.Forms.TextBox();
			this.Bt_Load_Records = new System.Windows.Forms.Button();
			this.Bt_Save_Records = new System.Windows.Forms.Button();
			this.Bt_Move_Down = new System.Windows.Forms.Button();
			this.Bt_Move_Up = new System.Windows.Forms.Button();
			this.Bt_Delete = new System.Windows.Forms.Button();
			this.ListB_Command = new System.Windows.Forms.ListBox();
			this.Bt_Stop = new System.Windows.Forms.Button();
			this.Bt_Start_Pause = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.Bt_Browse = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.Tb_Path = new System.Windows.Forms.TextBox();
			this.Rb_Repeat = new System.Windows.Forms.RadioButton();
			this.Rb_Record = new System.Windows.Forms.RadioButton();
			this.label5 = new System.Windows.Forms.Label();
			this.Chk_ConfigUI = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.Bt_Hide = new System.Windows.Forms.Button();
			this.Grb_Control.SuspendLayout();
			this.SuspendLayout();
			// 
			// Grb_Control
			// 
			this.Grb_Control.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.Grb_Control.Controls.Add(this.Tb_Delay);
			this.Grb_Control.Controls.Add(this.Lb_Delay);
			this.Grb_Control.Controls.Add(this.Lb_BP);
			this.Grb_Control.Controls.Add(this.Tb_Breakpoint);
			this.Grb_Control.Controls.Add(this.Bt_Load_Records);
			this.Grb_Control.Controls.Add(this.Bt_Save_Records);
			this.Grb_Control.Controls.Add(this.Bt_Move_Down);
			this.Grb_Control.Controls.Add(this.Bt_Move_Up);
			this.Grb_Control.Controls.Add(this.Bt_Delete);
			this.Grb_Control.Controls.Add(this.ListB_Command);
			this.Grb_Control.Controls.Add(this.Bt_Stop);
			this.Grb_Control.Controls.Add(this.Bt_Start_Pause);
			this.Grb_Control.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Grb_Control.ForeColor = System.Drawing.Color.Black;
			this.Grb_Control.Location = new System.Drawing.Point(5, 99);
			this.Grb_Control.Name = "Grb_Control";
			this.Grb_Control.Size = new System.Drawing.Size(925, 285);
			this.Grb_Control.TabIndex = 16;
			this.Grb_Control.TabStop = false;
			this.Grb_Control.Text = "Control";
			// 
			// Tb_Delay
			// 
			this.Tb_Delay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Tb_Delay.BackColor = System.Drawing.Color.White;
			this.Tb_Delay.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Tb_Delay.Location = new System.Drawing.Point(799, 112);
			this.Tb_Delay.MaxLength = 10;
			this.Tb_Delay.Name = "Tb_Delay";
			this.Tb_Delay.Size = new System.Drawing.Size(120, 21);
			this.Tb_Delay.TabIndex = 38;
			this.Tb_Delay.Visible = false;
			// 
			// Lb_Delay
			// 
			this.Lb_Delay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Lb_Delay.AutoSize = true;
			this.Lb_Delay.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Lb_Delay.Location = new System.Drawing.Point(800, 96);
			this.Lb_Delay.Name = "Lb_Delay";
			this.Lb_Delay.Size = new System.Drawing.Size(115, 13);
			this.Lb_Delay.TabIndex = 37;
			this.Lb_Delay.Text = "Repeat Delay(ms)(>0)";
			this.Lb_Delay.Visible = false;
			// 
			// Lb_BP
			// 
			this.Lb_BP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Lb_BP.AutoSize = true;
			this.Lb_BP.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Lb_BP.Location = new System.Drawing.Point(810, 56);
			this.Lb_BP.Name = "Lb_BP";
			this.Lb_BP.Size = new System.Drawing.Size(107, 13);
			this.Lb_BP.TabIndex = 35;
			this.Lb_BP.Text = "BreakPoint (>0,DEC)";
			this.Lb_BP.Visible = false;
			// 
			// Tb_Breakpoint
			// 
			this.Tb_Breakpoint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Tb_Breakpoint.BackColor = System.Drawing.Color.White;
			this.Tb_Breakpoint.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Tb_Breakpoint.Location = new System.Drawing.Point(799, 72);
			this.Tb_Breakpoint.MaxLength = 10;
			this.Tb_Breakpoint.Name = "Tb_Breakpoint";
			this.Tb_Breakpoint.Size = new System.Drawing.Size(120, 21);
			this.Tb_Breakpoint.TabIndex = 34;
			this.Tb_Breakpoint.Visible = false;
			// 
			// Bt_Load_Records
			// 
			this.Bt_Load_Records.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Bt_Load_Records.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Bt_Load_Records.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.Bt_Load_Records.Enabled = false;
			this.Bt_Load_Records.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Bt_Load_Records.Image = global::Records_Repeat.Properties.Resources.load;
			this.Bt_Load_Records.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Bt_Load_Records.Location = new System.Drawing.Point(799, 15);
			this.Bt_Load_Records.Name = "Bt_Load_Records";
			this.Bt_Load_Records.Size = new System.Drawing.Size(120, 35);
			this.Bt_Load_Records.TabIndex = 33;
			this.Bt_Load_Records.Text = "Load Records";
			this.Bt_Load_Records.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.Bt_Load_Records.UseVisualStyleBackColor = false;
			this.Bt_Load_Records.Visible = false;
			this.Bt_Load_Records.Click += new System.EventHandler(this.Bt_Load_Records_Click);
			// 
			// Bt_Save_Records
			// 
			this.Bt_Save_Records.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.Bt_Save_Records.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Bt_Save_Records.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.Bt_Save_Records.Enabled = false;
			this.Bt_Save_Records.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Bt_Save_Records.Image = global::Records_Repeat.Properties.Resources.save;
			this.Bt_Save_Records.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Bt_Save_Records.Location = new System.Drawing.Point(799, 224);
			this.Bt_Save_Records.Name = "Bt_Save_Records";
			this.Bt_Save_Records.Size = new System.Drawing.Size(120, 35);
			this.Bt_Save_Records.TabIndex = 32;
			this.Bt_Save_Records.Text = "Save Records";
			this.Bt_Save_Records.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.Bt_Save_Records.UseVisualStyleBackColor = false;
			this.Bt_Save_Records.Visible = false;
			this.Bt_Save_Records.Click += new System.EventHandler(this.Bt_Save_Click);
			// 
			// Bt_Move_Down
			// 
			this.Bt_Move_Down.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Bt_Move_Down.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Bt_Move_Down.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.Bt_Move_Down.Enabled = false;
			this.Bt_Move_Down.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Bt_Move_Down.Image = global::Records_Repeat.Properties.Resources.down;
			this.Bt_Move_Down.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Bt_Move_Down.Location = new System.Drawing.Point(799, 97);
			this.Bt_Move_Down.Name = "Bt_Move_Down";
			this.Bt_Move_Down.Size = new System.Drawing.Size(120, 35);
			this.Bt_Move_Down.TabIndex = 27;
			this.Bt_Move_Down.Text = "Move Down";
			this.Bt_Move_Down.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.Bt_Move_Down.UseVisualStyleBackColor = false;
			this.Bt_Move_Down.Visible = false;
			this.Bt_Move_Down.Click += new System.EventHandler(this.Bt_Move_Down_Click);
			// 
			// Bt_Move_Up
			// 
			this.Bt_Move_Up.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Bt_Move_Up.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Bt_Move_Up.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.Bt_Move_Up.Enabled = false;
			this.Bt_Move_Up.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Bt_Move_Up.Image = global::Records_Repeat.Properties.Resources.up;
			this.Bt_Move_Up.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Bt_Move_Up.Location = new System.Drawing.Point(799, 56);
			this.Bt_Move_Up.Name = "Bt_Move_Up";
			this.Bt_Move_Up.Size = new System.Drawing.Size(120, 35);
			this.Bt_Move_Up.TabIndex = 26;
			this.Bt_Move_Up.Text = "Move Up";
			this.Bt_Move_Up.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.Bt_Move_Up.UseVisualStyleBackColor = false;
			this.Bt_Move_Up.Visible = false;
			this.Bt_Move_Up.Click += new System.EventHandler(this.Bt_Move_Up_Click);
			// 
			// Bt_Delete
			// 
			this.Bt_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Bt_Delete.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Bt_Delete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.Bt_Delete.Enabled = false;
			this.Bt_Delete.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Bt_Delete.Image = global::Records_Repeat.Properties.Resources.delete;
			this.Bt_Delete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Bt_Delete.Location = new System.Drawing.Point(799, 15);
			this.Bt_Delete.Name = "Bt_Delete";
			this.Bt_Delete.Size = new System.Drawing.Size(120, 35);
			this.Bt_Delete.TabIndex = 25;
			this.Bt_Delete.Text = "Remove Record";
			this.Bt_Delete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.Bt_Delete.UseVisualStyleBackColor = false;
			this.Bt_Delete.Visible = false;
			this.Bt_Delete.Click += new System.EventHandler(this.Bt_Delete_Click);
			// 
			// ListB_Command
			// 
			this.ListB_Command.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ListB_Command.BackColor = System.Drawing.SystemColors.Control;
			this.ListB_Command.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ListB_Command.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ListB_Command.FormattingEnabled = true;
			this.ListB_Command.HorizontalScrollbar = true;
			this.ListB_Command.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ListB_Command.Location = new System.Drawing.Point(7, 15);
			this.ListB_Command.Name = "ListB_Command";
			this.ListB_Command.Size = new System.Drawing.Size(784, 260);
			this.ListB_Command.TabIndex = 24;
			// 
			// Bt_Stop
			// 
			this.Bt_Stop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.Bt_Stop.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Bt_Stop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.Bt_Stop.Enabled = false;
			this.Bt_Stop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Bt_Stop.Image = global::Records_Repeat.Properties.Resources.stop;
			this.Bt_Stop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Bt_Stop.Location = new System.Drawing.Point(799, 183);
			this.Bt_Stop.Name = "Bt_Stop";
			this.Bt_Stop.Size = new System.Drawing.Size(120, 35);
			this.Bt_Stop.TabIndex = 9;
			this.Bt_Stop.Text = "Stop Record";
			this.Bt_Stop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.Bt_Stop.UseVisualStyleBackColor = false;
			this.Bt_Stop.Click += new System.EventHandler(this.Bt_Stop_Click);
			// 
			// Bt_Start_Pause
			// 
			this.Bt_Start_Pause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.Bt_Start_Pause.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Bt_Start_Pause.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.Bt_Start_Pause.Enabled = false;
			this.Bt_Start_Pause.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Bt_Start_Pause.Image = global::Records_Repeat.Properties.Resources.start;
			this.Bt_Start_Pause.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Bt_Start_Pause.Location = new System.Drawing.Point(799, 142);
			this.Bt_Start_Pause.Name = "Bt_Start_Pause";
			this.Bt_Start_Pause.Size = new System.Drawing.Size(120, 35);
			this.Bt_Start_Pause.TabIndex = 8;
			this.Bt_Start_Pause.Text = "Start Record";
			this.Bt_Start_Pause.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.Bt_Start_Pause.UseVisualStyleBackColor = false;
			this.Bt_Start_Pause.Click += new System.EventHandler(this.Bt_Start_Pause_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(10, 76);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(78, 13);
			this.label2.TabIndex = 14;
			this.label2.Text = "Select GUI Tab";
			// 
			// Bt_Browse
			// 
			this.Bt_Browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Bt_Browse.AutoSize = true;
			this.Bt_Browse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Bt_Browse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Bt_Browse.Location = new System.Drawing.Point(900, 38);
			this.Bt_Browse.Name = "Bt_Browse";
			this.Bt_Browse.Size = new System.Drawing.Size(29, 23);
			this.Bt_Browse.TabIndex = 13;
			this.Bt_Browse.Text = "...";
			this.Bt_Browse.UseVisualStyleBackColor = false;
			this.Bt_Browse.Click += new System.EventHandler(this.Bt_Browse_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(10, 43);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(74, 13);
			this.label1.TabIndex = 12;
			this.label1.Text = "Select Xml File";
			// 
			// Tb_Path
			// 
			this.Tb_Path.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.Tb_Path.BackColor = System.Drawing.Color.White;
			this.Tb_Path.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Tb_Path.Location = new System.Drawing.Point(120, 39);
			this.Tb_Path.Name = "Tb_Path";
			this.Tb_Path.ReadOnly = true;
			this.Tb_Path.Size = new System.Drawing.Size(776, 21);
			this.Tb_Path.TabIndex = 11;
			// 
			// Rb_Repeat
			// 
			this.Rb_Repeat.AutoSize = true;
			this.Rb_Repeat.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Rb_Repeat.Location = new System.Drawing.Point(185, 8);
			this.Rb_Repeat.Name = "Rb_Repeat";
			this.Rb_Repeat.Size = new System.Drawing.Size(60, 17);
			this.Rb_Repeat.TabIndex = 25;
			this.Rb_Repeat.TabStop = true;
			this.Rb_Repeat.Text = "Repeat";
			this.Rb_Repeat.UseVisualStyleBackColor = true;
			this.Rb_Repeat.CheckedChanged += new System.EventHandler(this.Rb_Repeat_CheckedChanged);
			// 
			// Rb_Record
			// 
			this.Rb_Record.AutoSize = true;
			this.Rb_Record.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Rb_Record.Location = new System.Drawing.Point(120, 8);
			this.Rb_Record.Name = "Rb_Record";
			this.Rb_Record.Size = new System.Drawing.Size(59, 17);
			this.Rb_Record.TabIndex = 24;
			this.Rb_Record.TabStop = true;
			this.Rb_Record.Text = "Record";
			this.Rb_Record.UseVisualStyleBackColor = true;
			this.Rb_Record.CheckedChanged += new System.EventHandler(this.Rb_Record_CheckedChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.Location = new System.Drawing.Point(10, 10);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 13);
			this.label5.TabIndex = 26;
			this.label5.Text = "Select Function";
			// 
			// Chk_ConfigUI
			// 
			this.Chk_ConfigUI.AutoSize = true;
			this.Chk_ConfigUI.Checked = true;
			this.Chk_ConfigUI.CheckState = System.Windows.Forms.CheckState.Checked;
			this.Chk_ConfigUI.Enabled = false;
			this.Chk_ConfigUI.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Chk_ConfigUI.Location = new System.Drawing.Point(120, 76);
			this.Chk_ConfigUI.Name = "Chk_ConfigUI";
			this.Chk_ConfigUI.Size = new System.Drawing.Size(58, 17);
			this.Chk_ConfigUI.TabIndex = 27;
			this.Chk_ConfigUI.Text = "Device";
			this.Chk_ConfigUI.UseVisualStyleBackColor = true;
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Enabled = false;
			this.checkBox2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBox2.Location = new System.Drawing.Point(199, 76);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(79, 17);
			this.checkBox2.TabIndex = 28;
			this.checkBox2.Text = "MSA_Table";
			this.checkBox2.UseVisualStyleBackColor = true;
			// 
			// checkBox3
			// 
			this.checkBox3.AutoSize = true;
			this.checkBox3.Enabled = false;
			this.checkBox3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBox3.Location = new System.Drawing.Point(289, 76);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(96, 17);
			this.checkBox3.TabIndex = 29;
			this.checkBox3.Text = "Internal_Table";
			this.checkBox3.UseVisualStyleBackColor = true;
			// 
			// checkBox4
			// 
			this.checkBox4.AutoSize = true;
			this.checkBox4.Enabled = false;
			this.checkBox4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBox4.Location = new System.Drawing.Point(396, 76);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Size = new System.Drawing.Size(106, 17);
			this.checkBox4.TabIndex = 30;
			this.checkBox4.Text = "MemMap_Viewer";
			this.checkBox4.UseVisualStyleBackColor = true;
			// 
			// Bt_Hide
			// 
			this.Bt_Hide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Bt_Hide.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Bt_Hide.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.Bt_Hide.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Bt_Hide.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Bt_Hide.Location = new System.Drawing.Point(839, 7);
			this.Bt_Hide.Name = "Bt_Hide";
			this.Bt_Hide.Size = new System.Drawing.Size(90, 25);
			this.Bt_Hide.TabIndex = 33;
			this.Bt_Hide.Text = "Hide Window";
			this.Bt_Hide.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.Bt_Hide.UseVisualStyleBackColor = false;
			this.Bt_Hide.Click += new System.EventHandler(this.Bt_Hide_Click);
			// 
			// Records_Repeat
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.Bt_Hide);
			this.Controls.Add(this.checkBox4);
			this.Controls.Add(this.checkBox3);
			this.Controls.Add(this.checkBox2);
			this.Controls.Add(this.Chk_ConfigUI);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.Rb_Repeat);
			this.Controls.Add(this.Rb_Record);
			this.Controls.Add(this.Grb_Control);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.Bt_Browse);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Tb_Path);
			this.Name = "Records_Repeat";
			this.Size = new System.Drawing.Size(935, 389);
			this.Load += new System.EventHandler(this.Records_Repeat_Load);
			this.Grb_Control.ResumeLayout(false);
			this.Grb_Control.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// Stays null unless the designer adds components; Dispose checks for null before disposing
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox Grb_Control;
        private System.Windows.Forms.Button Bt_Stop;
        private System.Windows.Forms.Button Bt_Start_Pause;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button Bt_Browse;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox Tb_Path;
        private System.Windows.Forms.RadioButton Rb_Repeat;
        private System.Windows.Forms.RadioButton Rb_Record;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// These four check boxes are disabled and have no handlers in this class; only
        /// Chk_ConfigUI starts checked.
        /// </summary>
        private System.Windows.Forms.CheckBox Chk_ConfigUI;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.Button Bt_Move_Up;
        private System.Windows.Forms.Button Bt_Delete;
        private System.Windows.Forms.Button Bt_Move_Down;
        /// <summary>
        /// Serves as both display and state: row text carries the record index in record mode, and
        /// SelectedIndex is the replay cursor in repeat mode.
        /// </summary>
        private System.Windows.Forms.ListBox ListB_Command;
        private System.Windows.Forms.Button Bt_Save_Records;
        private System.Windows.Forms.Button Bt_Load_Records;
        private System.Windows.Forms.Label Lb_Delay;
        private System.Windows.Forms.Label Lb_BP;
        private System.Windows.Forms.TextBox Tb_Breakpoint;
        private System.Windows.Forms.TextBox Tb_Delay;
        private System.Windows.Forms.Button Bt_Hide;
    }
}
