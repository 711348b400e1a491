/*
 * Lets the user compose a market message and publish it through the shared broadcast object; the
 * form is also a dockable panel. The constructor fills the exchange combo from enum names and
 * subscribes to incoming data. The form stays disabled until a matching data message sets
 * _awacs_connected and re-enables it on the UI thread. Choosing an exchange fills comboBoxMo with
 * "text|code" entries. The publish button splits the chosen entry on '|', builds a header record
 * and a body record, and sends their bytes joined, header first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


using System.Runtime.InteropServices;

using WeifenLuo.WinFormsUI.Docking;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class AwacsMessagePublish : DockContent
    {
        private BroadCastConverterObj _BCast;

        /// <summary>
        /// Indexed by the numeric value of a TNewExchangesIntellect member (see
        /// comboBoxLast_SelectedIndexChanged), so the array order must follow the enum values.
        /// </summary>
        private BroadcastConverter[] _Exchs;
        private DateTime _ServerStartTime = new DateTime(1980,1,1);
        /// <summary>
        /// Written by the data callback and read in the Load handler; volatile so the write is seen
        /// across threads.
        /// </summary>
        private volatile bool _awacs_connected = false;

        public AwacsMessagePublish(BroadCastConverterObj BCastObj)
        {
            InitializeComponent();
            _BCast = BCastObj;

            _Exchs = BCastObj.Exchanges;
            // The combo holds enum names, not values; they are parsed back to the enum when a
            // selection is made or a message is published.
            foreach (TNewExchangesIntellect en in Enum.GetValues(typeof(TNewExchangesIntellect)))
            {
                if ((en == TNewExchangesIntellect.None) || (en == TNewExchangesIntellect.NSESLBM))
                    continue;
                comboBoxLast.Items.Add(en.ToString());
            }

            radioButtonClassB.Checked = true;
            // Setting SelectedIndex raises the selection-changed event, which fills comboBoxMo for
            // the first exchange.
            comboBoxLast.SelectedIndex = 0;
            comboBoxClass.SelectedIndex = 0;

            // awacs events.
            BatchReplyHandler aObj = new BatchReplyHandler(awacs_connection_ondatamessage);

            // Registers the callback that turns on _awacs_connected and enables the form once a
            // matching message is seen.
            BCastObj.AddSubscription(aObj);                                 
        }

        protected override string GetPersistString()
        {
            // The docking layout stores this string to recreate the panel, so it holds the type
            // name and the caption.
            return GetType().ToString() + "," + Text;
        }

        private void AwacsMessagePublish_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an MDI-parent shutdown really closes the form; otherwise it is hidden, keeping
            // this instance and its subscription alive so it can be shown again.
            if (e.CloseReason == CloseReason.MdiFormClosing)
                return;
            e.Cancel = true;
            Hide();
        }


        void awacs_connection_ondatamessage(OrderRecord b, CompositeRecord[] b1)
        {
            byte dummy = b.Route;
            // Only records whose Route is 101 and whose Venue is 'A' count as connection proof;
            // all others are ignored.
            if (dummy != 101) return;
            if (b.Venue != 'A') return;
            _awacs_connected = true;
            // BeginInvoke needs a window handle. If the message arrives before the handle exists,
            // only the flag is set, and the Load handler then leaves the form enabled.
            if (IsHandleCreated)
                BeginInvoke((MethodInvoker)delegate { base.Enabled = true; });
        }
               
        
        private void buttonPublish_Click(object sender, EventArgs e)
        {
            // The message-type code is the TabIndex of the checked radio button, so changing the
            // tab order changes the code that is sent.
            int index = GetRadioButtonGroupSelectedIndex(groupBoxMessageType);
            if (index == -1)
                return;

            // validations.
            if ((textBoxMarketMessage.Text == "") ||
                (textBoxMarketMessage.Text == "0") ||
                 (textBoxMarketMessage.Text == EmbeddedStringTable.ReadString(9412)) ||
                (textBoxMarketMessage.Text == EmbeddedStringTable.ReadString(14661)) ||
                (textBoxMarketMessage.Text == " "))
            {
                MessageBox.Show("Please enter a valid message to publish", EmbeddedStringTable.ReadString(2293), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }


            CodeRecord amm = new CodeRecord();
            ExtendedBlock am = new ExtendedBlock();

            string str = comboBoxLast.Text;
            // Parses the exchange name from comboBoxLast into TNewExchangesMO, so this publish
            // path needs the same name to exist in that enum.
            TNewExchangesMO bsm = (TNewExchangesMO)Enum.Parse(typeof(TNewExchangesMO), str);
            string[] substring = comboBoxMo.Text.Split('|');

            amm.Side = 12;

            // PadRight does not truncate: this 17-character literal stays 17 characters long, so
            // Enabled becomes 17.
            amm.Symbol = "   MARKET MESSAGE".PadRight(15).ToCharArray();
            amm.Enabled = Convert.ToByte(amm.Symbol.Length);
            // The header records the byte size of the body struct it precedes.
            amm.Rank = (ushort)Marshal.SizeOf(typeof(ExtendedBlock));
            amm.Priority = 62;

            am.Code = (byte)bsm;
            
            // Entries must have exactly one '|'. "Hello|42" gives no = 42, "Hello|" gives no = 0,
            // and "a|b|c" is rejected.
            if (substring.Length != 2)
            {
                DialogResult r = MessageBox.Show("Please input valid market message. Valid format: Message|MONo");
                return;
            }

            int no;
            if ((substring[1].Trim() == "") || (substring[1].Trim() == "0") || (substring[1].Trim() == null))
                no = 0;
            else if (!int.TryParse(substring[1].Trim(), out no))
            {
                MessageBox.Show("Please input valid market message. Valid format: Message|MONo");
                return;
            }

            am.Index = no;

            am.Flag1 = Convert.ToByte(index);

            float idlePercentage;
            if ((textBoxIdlePercentage.Text == "") || (textBoxIdlePercentage.Text == "0") || (textBoxIdlePercentage.Text == EmbeddedStringTable.ReadString(14661)))
                idlePercentage = 0;
            else                                                               
                idlePercentage = Convert.ToSingle(textBoxIdlePercentage.Text);                       
            am.Scale = idlePercentage;
            // Timestamp is the whole number of seconds elapsed since _ServerStartTime, which is
            // fixed by the field initializer.
            am.Timestamp = Convert.ToInt32((DateTime.Now - _ServerStartTime).TotalSeconds);            
            // Each char field is padded and followed by a byte holding its array length. A message
            // shorter than 250 characters gives Mode = 250.
            am.Comment = comboBoxClass.Text.PadRight(20).ToCharArray();
            am.Flag2 = Convert.ToByte(am.Comment.Length);
            am.Account = "A (SP)".PadRight(20).ToCharArray();
            am.IsOpen = Convert.ToByte("A (SP)".Length);
            am.Reference = "Awacs 1.4.2".PadRight(20).ToCharArray();
            am.Phase = Convert.ToByte("Awacs 1.4.2".Length);
            am.Notes = textBoxMarketMessage.Text.PadRight(250).ToCharArray();
            am.Mode = Convert.ToByte(am.Notes.Length);
           
            // The body bytes come directly after the header bytes, matching the size stored in
            // amm.Rank.
            byte[] m = ErrorLogger.ToBytes(amm);
            byte[] s = ErrorLogger.ToBytes(am);
            List<Byte> mergedMessage = new List<byte>();
            mergedMessage.AddRange(m);
            mergedMessage.AddRange(s);

            
            _BCast.SendWhenLoggedIn(mergedMessage.ToArray());
            
            textBoxMarketMessage.Clear();
            textBoxIdlePercentage.Clear();

        }

        private void UpdateClassTextBox(int exchangeIntellectIndex)
        {
            comboBoxMo.Items.Clear();
            // Each entry is "text|ScripCode". The text is cut to Series characters of ExpiryText
            // when SourceKind is "B", and to Segment characters of ScripName otherwise.
            for (int i = 0; i < _Exchs[exchangeIntellectIndex].ScripRecords.Length; i++)
            {                                    
                if (_Exchs[exchangeIntellectIndex].SourceKind == "B")
                {
                    comboBoxMo.Items.Add(
                        (new string(_Exchs[exchangeIntellectIndex].ScripRecords[i].ExpiryText, 0,
                                    _Exchs[exchangeIntellectIndex].ScripRecords[i].Series)) +
                        "|" +
                        _Exchs[exchangeIntellectIndex].ScripRecords[i].ScripCode);

                }
                else
                {                                      
                    comboBoxMo.Items.Add(
                        (new string(_Exchs[exchangeIntellectIndex].ScripRecords[i].ScripName, 0,
                                    _Exchs[exchangeIntellectIndex].ScripRecords[i].Segment)) +
                        "|" +
                        _Exchs[exchangeIntellectIndex].ScripRecords[i].ScripCode);
                }
            }
        }

        private static bool IsTextAllowed(string text)
        {
            float result;
            // Parsing follows the current culture's number format, the same as Convert.ToSingle in
            // the publish handler.
            return 
                ( 
                float.TryParse(text, out result)
                );
        }

        private void comboBoxLast_SelectedIndexChanged(object sender, EventArgs e)
        {
            string str = comboBoxLast.Text;
            int i = (int)Enum.Parse(typeof(TNewExchangesIntellect), str);            
            UpdateClassTextBox(i);   
        }

        private void textBoxIdlePercentage_Leave(object sender, EventArgs e)
        {
            // A rejected value is cleared so that the publish handler reads an empty box as 0.
            if (!IsTextAllowed(textBoxIdlePercentage.Text))
            {
                MessageBox.Show("Only Numbers Allowed", @"Input Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                textBoxIdlePercentage.Clear();
            }
        }


        private static int GetRadioButtonGroupSelectedIndex(GroupBox groupBox)
        {
            return
                 groupBox.Controls.OfType<RadioButton>().SingleOrDefault(n => n.Checked).TabIndex;    
        }

        /// <summary>
        /// Starts disabled unless a matching data message has already arrived; the data callback
        /// enables the form later.
        /// </summary>
        private void AwacsMessagePublish_Load(object sender, EventArgs e)
        {
            if (_awacs_connected != true)
            {
                base.Enabled = false;
            }
        }




    }
}
