/*
 * Runs a dockable chat panel that sends typed messages over the shared broadcast object's data
 * feed and lists incoming ones. The constructor registers the form as the broadcast object's chat
 * window and subscribes OnMessageReceived. buttonSend_Click packs a header struct, a body struct
 * and the ASCII text into one byte array, and sends it only while the feed reports a connection.
 * Incoming batches whose Route is 74 are listed newest first. A user close hides the form instead
 * of closing it, so the instance and its subscription stay alive.
 */
#region Imports

using CalmeTra;
using ColorPickerUi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using WeifenLuo.WinFormsUI.Docking;

#endregion

namespace CalmeTra
{
    public class FrmChatBox : DockContent
    {
        #region Constructors

        public FrmChatBox(BroadCastConverterObj bcastobjmain)
        {
            InitializeComponent();
            _bcastObject = bcastobjmain;
            _bcastObject.ChatWindow = this;
            // The delegate is kept in a field, so the instance handed to AddSubscription stays
            // reachable from this form.
            _receivedchatmessage = new BatchReplyHandler(OnMessageReceived);
            _bcastObject.AddSubscription(_receivedchatmessage);
            this.Text = "Chat Box";
            listViewChatMessage.BackColor = Constants.MODULE_BACK_2_COLOR;
            textBoxUserId.BackColor = Constants.MODULE_BACK_2_COLOR;
            textBoxMessage.BackColor = Constants.MODULE_BACK_2_COLOR;
            textBoxUserId.ForeColor = Constants.SELECTED_ITEM_COLOR;
            textBoxMessage.ForeColor = Constants.SELECTED_ITEM_COLOR;
            buttonSend.BackColor = Constants.MODULE_BACK_2_COLOR;
            btnclear.BackColor = Constants.MODULE_BACK_2_COLOR;
            buttonSend.ForeColor = Constants.SELECTED_ITEM_COLOR;
            btnclear.ForeColor = Constants.SELECTED_ITEM_COLOR;
            panelmessage.BackColor = Constants.MODULE_BACK_2_COLOR;
        }

        #endregion //Constructors

        #region Class Specific Methods

        // calculate seconds from 1/1/1980
        internal int SecondsSinceEpoch(DateTime datetime)
        {
            // Subtracts the 1980-01-01 base from the given time and truncates to whole seconds.
            // For example, 1980-01-02 00:00:30.7 gives 86430.
            int seconds = (int)(datetime - zeroTime).TotalSeconds;
            return seconds;
        }
        #endregion Class Specific Methods
        #region Events Handling
        private void buttonSend_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is sent when the target ID, trimmed, equals this client's own user ID.
                if (textBoxUserId.Text.Trim() != new string(_bcastObject.ClientInfo.FEUserID).Trim())
                {
                    // Both the target ID and the message must be non-blank after trimming.
                    if ((textBoxUserId.Text.Trim().Length > 0) && (textBoxMessage.Text.Trim().Length > 0))
                    {

                        List<byte> message;
                        CodeRecord hdr;
                        IndexedFlag body;
                        string display;
                        message = new List<byte>();
                        hdr.Side = 0;
                        // The textbox limits typing to 15 characters, so a typed ID always pads to
                        // exactly 20 characters.
                        hdr.Comment = textBoxUserId.Text.PadRight(20).ToCharArray();
                        hdr.Enabled = _bcastObject.ClientInfo.FEUserIDLength;
                        hdr.Symbol = _bcastObject.ClientInfo.FEUserID;
                        // Rank carries the byte size of the body struct that follows the header.
                        hdr.Rank = (ushort)Marshal.SizeOf(typeof(IndexedFlag));
                        // Priority 74 is the same value OnMessageReceived checks in Route to
                        // accept chat batches.
                        hdr.Priority = 74;
                        body.Index = SecondsSinceEpoch(DateTime.Now);
                        // Flag holds the text length. MaxLength 250 keeps it within byte range; a
                        // longer value would make Convert.ToByte throw, and the catch below logs
                        // it.
                        body.Flag = Convert.ToByte(textBoxMessage.Text.Trim().Length);
                        // The time shown is rebuilt from body.Index, so it is the truncated
                        // whole-second time that is actually sent.
                        display = zeroTime.AddSeconds(body.Index) + " - " + new string(hdr.Comment).Trim() + ":" + textBoxMessage.Text.Trim();
                        // ASCII encoding turns each non-ASCII character into '?'.
                        byte[] body_bytes = System.Text.Encoding.ASCII.GetBytes(textBoxMessage.Text.Trim());
                        // The packet layout is the header bytes, then the body bytes, then the
                        // text bytes whose count is in body.Flag.
                        message.AddRange(ErrorLogger.ToBytes(hdr));
                        message.AddRange(ErrorLogger.ToBytes(body));
                        message.AddRange(body_bytes);
                        // When the feed is disconnected, nothing is listed and both fields keep
                        // their text, so the user can press Send again.
                        if (_bcastObject.DataFeed.IsIqsConnected == true)
                        {
                            _bcastObject.DataFeed.SendIqs(message.ToArray());
                            listViewChatMessage.Items.Insert(0, display);
                            // Aqua marks the user's own messages, while received lines use
                            // SELECTED_ITEM_COLOR.
                            listViewChatMessage.Items[0].ForeColor = System.Drawing.Color.Aqua;
                            textBoxUserId.Clear();
                            textBoxMessage.Clear();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        internal void OnMessageReceived(OrderRecord header, CompositeRecord[] message)
        {
            string display;
            if (header.Route == 74 && message != null)
            {
                // The loop stops at whichever is smaller, Tier or the array length, so a Tier
                // larger than the array cannot index past its end.
                for (int i = 0; i < header.Tier && i < message.Length; i++)
                {
                    // Priority bounds the sender symbol and Marker.Flag bounds each comment. For
                    // example, a symbol "ABC   " with Priority 3 shows as "ABC".
                    display = zeroTime.AddSeconds(message[i].Marker.Index) +
                    " - " + Leading(new string(header.Symbol), header.Priority) +
                     ":" + Leading(message[i].Comment, message[i].Marker.Flag);
                    ListViewItem item = listViewChatMessage.Items.Insert(0, display);
                    listViewChatMessage.Items[0].ForeColor = Constants.SELECTED_ITEM_COLOR;
                }
            }
        }

        private static string Leading(string text, int length)
        {
            // A null text or a non-positive length yields an empty string instead of throwing.
            if (text == null || length <= 0)
                return string.Empty;
            // The length is clamped to the text, so "HELLO" with 10 returns "HELLO" and with 3
            // returns "HEL".
            return text.Substring(0, Math.Min(length, text.Length));
        }

        private void _clearButton_Click(object sender, EventArgs e)
        {
            textBoxMessage.Clear();
            textBoxUserId.Clear();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape calls Close, which FrmChatBox_FormClosing turns into a hide.
            if (keyData == (Keys.Escape))
            {
                this.Close();
            }
            // False is returned for every key without calling the base method.
            return false;
        }

        #endregion //Events Handling

        protected override string GetPersistString()
        {
            // DockPanel layout saving stores this string, the full type name plus the caption, for
            // example the type name followed by ",Chat Box".
            return GetType().ToString() + "," + this.Text;
        }

        private void FrmChatBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Owner, application-exit, shutdown and Task Manager closes proceed normally; any
                // other reason is cancelled below.
                if (e.CloseReason == CloseReason.FormOwnerClosing || e.CloseReason == CloseReason.ApplicationExitCall ||
                    e.CloseReason == CloseReason.WindowsShutDown || e.CloseReason == CloseReason.TaskManagerClosing)
                    return;
                e.Cancel = true;
                this.Hide();
                // After hiding, focus goes back to the owner form when there is one.
                if (this.Owner != null)
                    this.Owner.Select();
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        #region Member Variables

        /// <summary>
        /// Reference to the main object which is any way passed as a reference to this object
        /// </summary>
        private BroadCastConverterObj _bcastObject;
        /// <summary>
        /// Used for calculating the time stamp
        /// </summary>
        private DateTime zeroTime = new DateTime(1980, 1, 1);
        /// <summary>
        /// Delegate for callback methods to capture Incoming Chat Messages
        /// </summary>
        private BatchReplyHandler _receivedchatmessage;
        /// <summary>
        /// The required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion Member Variables

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here; the base call releases the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion //Dispose

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxUserId = new System.Windows.Forms.TextBox();
            this.buttonSend = new System.Windows.Forms.Button();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.panelmessage = new System.Windows.Forms.Panel();
            this.btnclear = new System.Windows.Forms.Button();
            this.listViewChatMessage = new System.Windows.Forms.ListView();
            this.panelmessage.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxUserId
            // 
            this.textBoxUserId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxUserId.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxUserId.Dock = System.Windows.Forms.DockStyle.Left;
            this.textBoxUserId.Location = new System.Drawing.Point(0, 0);
            this.textBoxUserId.MaxLength = 15;
            this.textBoxUserId.Name = "textBoxUserId";
            this.textBoxUserId.Size = new System.Drawing.Size(93, 20);
            this.textBoxUserId.TabIndex = 1;
            // 
            // buttonSend
            // 
            this.buttonSend.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonSend.Location = new System.Drawing.Point(488, 0);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(67, 20);
            this.buttonSend.TabIndex = 3;
            this.buttonSend.Text = "Send";
            this.buttonSend.UseVisualStyleBackColor = false;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxMessage.Location = new System.Drawing.Point(93, 0);
            this.textBoxMessage.MaxLength = 250;
            this.textBoxMessage.Multiline = true;
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.Size = new System.Drawing.Size(395, 20);
            this.textBoxMessage.TabIndex = 2;
            // 
            // panelmessage
            // 
            this.panelmessage.Controls.Add(this.textBoxMessage);
            this.panelmessage.Controls.Add(this.textBoxUserId);
            this.panelmessage.Controls.Add(this.buttonSend);
            this.panelmessage.Controls.Add(this.btnclear);
            this.panelmessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelmessage.Location = new System.Drawing.Point(0, 242);
            this.panelmessage.Name = "panelmessage";
            this.panelmessage.Size = new System.Drawing.Size(608, 20);
            this.panelmessage.TabIndex = 4;
            // 
            // btnclear
            // 
            this.btnclear.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnclear.Location = new System.Drawing.Point(555, 0);
            this.btnclear.Name = "btnclear";
            this.btnclear.Size = new System.Drawing.Size(53, 20);
            this.btnclear.TabIndex = 4;
            this.btnclear.Text = "Clear";
            this.btnclear.UseVisualStyleBackColor = false;
            this.btnclear.Click += new System.EventHandler(this._clearButton_Click);
            // 
            // listViewChatMessage
            // 
            this.listViewChatMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewChatMessage.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewChatMessage.Location = new System.Drawing.Point(0, 0);
            this.listViewChatMessage.Name = "listViewChatMessage";
            this.listViewChatMessage.Size = new System.Drawing.Size(608, 242);
            this.listViewChatMessage.TabIndex = 5;
            this.listViewChatMessage.UseCompatibleStateImageBehavior = false;
            this.listViewChatMessage.View = System.Windows.Forms.View.List;
            // 
            // FrmChatBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 262);
            this.Controls.Add(this.listViewChatMessage);
            this.Controls.Add(this.panelmessage);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FrmChatBox";
            this.Text = "FrmChatBox";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmChatBox_FormClosing);
            this.panelmessage.ResumeLayout(false);
            this.panelmessage.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxUserId;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.TextBox textBoxMessage;
        private System.Windows.Forms.Panel panelmessage;
        private System.Windows.Forms.Button btnclear;
        private System.Windows.Forms.ListView listViewChatMessage;
    }
}
