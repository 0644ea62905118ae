/*
 * Drives the main form's CAN monitor through its private handlers and checks the log grid, the
 * read-value label and the log file. The first two tests connect a device, start the monitor and
 * let a write and a read travel the bus, then tick the timer so the form fetches and decodes the
 * frames. The others build a form with false and hand 18-byte records straight to DecodeRecordCan,
 * so only the form's filters and pending-read fields decide which rows appear. Grid cells are read
 * by column index: 1 holds the COB-ID as eight hex digits, 6 index and subindex, 11 an error text
 * and 13 the frame kind.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MyKManager.Tests
{
    public class CanTests
    {
        private static DataGridView Grid(frmFirst form)
        {
            return TestDevice.Get<DataGridView>(form, "dataGridViewLog");
        }

        /// <summary>
        /// The cast throws if the form stored a non-string value in the cell, and an empty cell
        /// gives null.
        /// </summary>
        private static string Cell(frmFirst form, int row, int column)
        {
            return (string)Grid(form).Rows[row].Cells[column].Value;
        }

        private static void SetText(frmFirst form, string control, string text)
        {
            TestDevice.Get<Control>(form, control).Text = text;
        }

        /// <summary>
        /// An 18-byte record as the device gives it: time, COB-ID, DLC, DLC, data
        /// </summary>
        private static void Decode(frmFirst form, UInt32 cobID, string data)
        {
            // Time is big-endian in bytes 0 to 3, so only the lowest byte is set, giving 16 ms.
            byte[] record = new byte[18];
            record[3] = 0x10;
            // i = 0 takes the top byte, so 0x4281 becomes 00 00 42 81.
            for (int i = 0; i < 4; i++) record[4 + i] = (byte)(cobID >> (24 - 8 * i));
            // Both DLC bytes are 8 whatever data is given, and data bytes left out stay zero,
            // which is why a one-byte frame logs eight bytes.
            record[8] = record[9] = 8;
            string[] bytes = data.Split(' ');
            // Data is space-separated hex, at most eight bytes or the index runs past the record.
            for (int i = 0; i < bytes.Length; i++) record[10 + i] = Convert.ToByte(bytes[i], 16);
            TestDevice.Call(form, "DecodeRecordCan", record);
        }

        /// <summary>
        /// Writes a value with the Write group, reads it back with Read and decodes what the bus answered
        /// </summary>
        private static void WriteAndReadBack(frmFirst form, string nodeID, string value, int bytesIndex)
        {
            SetText(form, "textNodeID", nodeID);
            SetText(form, "textBoxValue", value);
            TestDevice.Get<ComboBox>(form, "comboBytes").SelectedIndex = bytesIndex;
            TestDevice.Click(form, "buttonWrite_Click");
            TestDevice.Click(form, "buttonSend_Click");
            // Ticking the timer by hand makes the form collect the frames recorded for both
            // requests and add them to the grid.
            TestDevice.Click(form, "timerCAN_Tick");
        }

        [Fact]
        public void MonitorShowsAWriteAndItsReadBackThenStopReturnsToConfigMode()
        {
            using (new TestDevice())
            {
                frmFirst form = TestDevice.Connected(true);
                // The device carries and answers SDO frames only in its monitor mode, so this
                // start must come before any write or read.
                TestDevice.Click(form, "btnStartStop_Click");
                SetText(form, "textAddress", "0100");
                WriteAndReadBack(form, "5", "1234", 1);

                // Rows 0 to 3 are the download request with its value, the node's acknowledge, the
                // upload request and the answer with the stored value.
                Assert.Equal(new[] { "VALUE", "DOWNLOAD ACK.", "UPLOAD REQ.", "VALUE" }, Enumerable.Range(0, 4).Select(row => Cell(form, row, 13)));
                // With Modbus addressing left on, address 0100 appears as index 5501 subindex 00
                // in the answer row.
                Assert.Equal("5501 00", Cell(form, 3, 6));
                // 1234 is 0x04D2, and the label shows the decimal value, then four hex digits.
                Assert.Equal("1234  (hex 04D2)", TestDevice.Get<Label>(form, "labelValRead").Text);

                // Nothing was written at 0300, so the node answers the read in row 5 with abort
                // code 0x06020000, after the request in row 4.
                SetText(form, "textAddress", "0300");
                TestDevice.Click(form, "buttonSend_Click");
                TestDevice.Click(form, "timerCAN_Tick");
                Assert.Equal("ERROR", Cell(form, 5, 13));
                Assert.Equal("Bad multiplexor", Cell(form, 5, 11));

                TestDevice.Click(form, "btnClear_Click");
                Assert.Empty(Grid(form).Rows);
                // A second click stops the monitor, and the device then answers nothing on the
                // bus.
                TestDevice.Click(form, "btnStartStop_Click");
                Assert.Equal("Start Monitor", TestDevice.Get<Button>(form, "btnStartStop").Text);
                Assert.Equal(0u, TestDevice.BytesAnsweredOnTheBus(form));
            }
        }

        [Fact]
        public void PlainAddressingReadsTheSubindexTypedAndShowsTheFrameBytes()
        {
            using (new TestDevice())
            {
                frmFirst form = TestDevice.Connected(true);
                TestDevice.Get<CheckBox>(form, "checkBoxModbus").Checked = false;
                SetText(form, "textAddress", "2001");
                SetText(form, "textBoxSubIndex", "");
                SetText(form, "textBoxSubIndex", "1A");
                // The labels show the multiplexer in frame order with the index's low byte first,
                // so 2001 with subindex 1A gives 01 20 1A.
                Assert.Equal("01 20 1A", TestDevice.Get<Label>(form, "labelIndex1").Text + " " + TestDevice.Get<Label>(form, "labelIndex2").Text + " " + TestDevice.Get<Label>(form, "labelIndex3").Text);

                TestDevice.Click(form, "btnStartStop_Click");
                // Byte choice 0 with 0x2A reads back as 42, hex 002A, and the answer row shows
                // 2001 1A.
                WriteAndReadBack(form, "7", "0x2A", 0);
                Assert.Equal("2001 1A", Cell(form, 3, 6));
                Assert.Equal("42  (hex 002A)", TestDevice.Get<Label>(form, "labelValRead").Text);
            }
        }

        [Fact]
        public void LogToFileAppendsTabSeparatedRowsWithTwoDigitSeconds()
        {
            frmFirst form = new frmFirst(false);
            // Ticking the box before decoding makes the decoded row also go to MyK_CanLog.txt
            // under the form's log folder.
            TestDevice.Get<CheckBox>(form, "checkBoxToFile").Checked = true;
            Decode(form, 0x705, "05");
            string logFile = TestDevice.Get<string>(form, "m_MyKLogPath") + "\\MyK_CanLog.txt";
            string row = File.ReadAllLines(logFile).Last();
            // The row starts with the date, then the time with two-digit seconds and milliseconds,
            // then a space.
            Assert.Matches(@"^\d\d/\d\d/\d{4} \d\d:\d\d:\d\d\.\d{3} ", row);
            // The COB-ID is eight hex digits and the DLC is 8, and all eight data bytes are
            // written, each followed by a space, the zero padding included.
            Assert.Contains("\t00000705\t8\t05 00 00 00 00 00 00 00 \t", row);
        }

        /// <summary>
        /// Cases traced from the COB-ID: 0x705 is a heartbeat of node 0x705 − 0x700 = 5, and 0x4281
        /// sets 0x4000 with server 0x281 &gt;&gt; 7 = 5 and client 0x281 &amp; 0x7F = 1. 0x8085 is
        /// an answer from server 5 to client 1, and 0x605 and 0x585 are the request to and answer
        /// from node 5. Values are little-endian: 43 with D2 04 00 01 is 0x010004D2 = 16778450,
        /// while 4B keeps two bytes, so FF FF is ignored. Abort bytes 11 00 09 06 form code
        /// 0x06090011.
        /// </summary>
        [Theory]
        [InlineData(0x000u, "81 05", 12, "NMT RESET NODE 5")]
        [InlineData(0x000u, "82 06", 12, "NMT RESET COM of NODE 6")]
        [InlineData(0x7E5u, "13 00 03", 12, "LSS MASTER SET BAUDRATE 3")]
        [InlineData(0x7E4u, "11 01", 12, "LSS SLAVE  SET NODE ID ACK ERROR: 1")]
        [InlineData(0x7E4u, "15 01", 12, "LSS SLAVE  ACTIVATE BITTIMING ACK")]
        [InlineData(0x705u, "00", 12, "HEART BEAT  5 BOOT-UP")]
        [InlineData(0x77Fu, "04", 12, "HEART BEAT  127 STOPPED")]
        [InlineData(0x4281u, "23 00 20 01 78 56 34 12", 8, "305419896")]
        [InlineData(0x4281u, "40 00 20 01", 9, "REQUEST:  1  ->  5  ADD: 2000 01")]
        [InlineData(0x4281u, "80 00 20 01 00 00 04 05", 11, "Timeout")]
        [InlineData(0x605u, "40 00 20 01", 12, "CSDO: master      -> server 5")]
        [InlineData(0x8085u, "4F 00 20 01 2A", 8, "42")]
        [InlineData(0x8085u, "4B 00 20 01 D2 04 FF FF", 7, "04D2")]
        [InlineData(0x8085u, "43 00 20 01 D2 04 00 01", 8, "16778450")]
        [InlineData(0x8085u, "80 00 20 01 11 00 09 06", 11, "Bad subindex")]
        [InlineData(0x585u, "60 00 20 01", 13, "DOWNLOAD ACK.")]
        [InlineData(0x10003u, "85 00 20 01 64 00 00 00", 9, "WRITE: 3 -> 5   VAL = 100")]
        [InlineData(0x181u, "01 02", 12, "OTHERS")]
        public void DecodeRecordCanNamesEachFrame(UInt32 cobID, string data, int column, string expected)
        {
            frmFirst form = new frmFirst(false);
            Decode(form, cobID, data);
            // Each frame kind writes its text in its own column, so the expected column changes
            // per case.
            Assert.Equal(expected, Cell(form, 0, column));
        }

        [Fact]
        public void SelectedTypesHideTheUntickedOnes()
        {
            frmFirst form = new frmFirst(false);
            // Node ID 1 is what makes 0x8085, an answer to client 1, count as an answer to this
            // PC.
            TestDevice.Get<MyKLibrary>(form, "m_MykLib").ClientPC_NodeID = 1;
            TestDevice.Get<RadioButton>(form, "radioButtonSelected").Checked = true;
            TestDevice.Get<CheckBox>(form, "checkBoxSSDOPC").Checked = false;
            TestDevice.Get<CheckBox>(form, "checkBoxMPDO").Checked = false;
            Decode(form, 0x8085, "60 00 20 01");     // to this PC: hidden
            // 0x105 >> 7 is client 2, so this answer is not for this PC and stays visible.
            Decode(form, 0x8105, "60 00 20 01");     // to node 2: shown
            // This write frame is absent from the expected rows, hidden by one of the two unticked
            // types.
            Decode(form, 0x10003, "85 00 20 01 64 00 00 00");
            Decode(form, 0x4281, "40 00 20 01");
            // Only the answer to client 2 and the request 1 -> 5 remain, compared by their COB-ID
            // column.
            Assert.Equal(new[] { "00008105", "00004281" }, Grid(form).Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells[1].Value));
        }

        [Fact]
        public void SourceAndDestinationCombosKeepOnlyThatNode()
        {
            frmFirst form = new frmFirst(false);
            TestDevice.Get<ComboBox>(form, "comboSource").SelectedIndex = 4;     // node 3
            TestDevice.Get<ComboBox>(form, "comboDest").SelectedIndex = 6;       // node 5
            Decode(form, 0x4281, "40 00 20 01");     // 1 -> 5
            Decode(form, 0x4283, "40 00 20 01");     // 3 -> 5
            Decode(form, 0x4303, "40 00 20 01");     // 3 -> 6
            Decode(form, 0x605, "40 00 20 01");      // master -> 5
            Decode(form, 0x583, "60 00 20 01");      // 3 -> master
            // Only the request from 3 to 5 matches both combos; frames with the master at one end
            // match at most one of them and drop out.
            Assert.Equal(new[] { "00004283" }, Grid(form).Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells[1].Value));
        }

        [Fact]
        public void OnlyTheAnswerToThePendingReadIsShown()
        {
            frmFirst form = new frmFirst(false);
            TestDevice.Get<MyKLibrary>(form, "m_MykLib").ClientPC_NodeID = 1;
            Type type = typeof(frmFirst);
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // These private fields mark a read of node 5, index 2000, subindex 1 as pending.
            type.GetField("m_ReadReqFlag", flags).SetValue(form, true);
            type.GetField("m_ReadServerNodeID", flags).SetValue(form, (byte)5);
            type.GetField("m_ReadAddress", flags).SetValue(form, (UInt16)0x2000);
            type.GetField("m_ReadSubAddress", flags).SetValue(form, (byte)1);
            Label labelValRead = TestDevice.Get<Label>(form, "labelValRead");

            // Each answer differs from the pending read in one field: 0x8086 comes from server 6,
            // 0x8105 goes to client 2, and the third names subindex 2.
            Decode(form, 0x8086, "4F 00 20 01 01");  // another server
            Decode(form, 0x8105, "4F 00 20 01 02");  // another client
            Decode(form, 0x8085, "4F 00 20 02 03");  // another subindex
            Assert.Equal("", labelValRead.Text);
            Decode(form, 0x8085, "4F 00 20 01 04");
            Decode(form, 0x8085, "4F 00 20 01 05");  // no read pending any more
            // The first matching answer shows 4 and clears the pending flag, so the later 5 leaves
            // the label unchanged.
            Assert.Equal("4  (hex 0004)", labelValRead.Text);
        }
    }
}
