using System;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace MyKManager
{
	/// <summary>
	/// Default form
	/// </summary>
	public partial class frmFirst : System.Windows.Forms.Form
	{
		// --------------------
		// TABELLA: DECODIFICA COB
		// --------------------
		//	CobID			: SYNC:				 0x80
		//					: PDO1 (tx):		 0x180+Node-ID
		//					: PDO1 (rx):		 0x200+Node-ID
		//					: PDO2 (tx):		 0x280+Node-ID
		//					: PDO2 (rx):		 0x300+Node-ID
		//					: PDO3 (tx):		 0x380+Node-ID
		//					: PDO3 (rx):		 0x400+Node-ID
		//					: PDO4 (tx):		 0x480+Node-ID
		//					: PDO4 (rx):		 0x500+Node-ID
		//					: SDO (tx):			 0x580+Node-ID
		//					: SDO (rx):			 0x600+Node-ID
		//					: NODE GUARDING REQ: 0x700+Node-ID
		//					: NODE GUARDING ANS: 0x700+Node-ID
		//					: EMERGENCY:	     0x080+Node-ID
		//					: NMT:				 0x000
		//					: TIME STAMP:		 0x100
		//	DLC				: 0..8 byte
		//	Data			: 8 byte
		//
		// --------------------
		// TABELLA: DECODIFICA SDO
		// --------------------
		//	SDO_CLIENT_REQUEST	 formato: 23 INDEX2 INDEX1 SUBINDEX X1 X2 X3 X4
		//						rif	: "Official .. DS-301 version 4.02.pdf" pagina 136
		//
		//	SDO_SERVER_ANSWER	 formato: 43 INDEX2 INDEX1 SUBINDEX 1 2 3 4
		//						risposta al client, T->4byte -> formato = 43
		//						rif	: "Official .. DS-301 version 4.02.pdf" pagina 139
		//
		//	SDO_SERVER_ERROR	 formato: 80 INDEX2 INDEX1 SUBINDEX 4 3 2 1
		//						caso di errore, risposta dal server
		//						rif	: "Official .. DS-301 version 4.02.pdf" pagina 141

		/// <summary>
		/// write log row
		/// </summary>
		/// <param name="byteArrayRecord"></param>
		private void DecodeRecordCan(byte[] byteArrayRecord)
		{
			// local
			string item1 = string.Empty;
			string item2 = string.Empty;
			string item3 = string.Empty;
			string item4 = string.Empty;
			string item5 = string.Empty;
			string item6 = string.Empty;
			string item7 = string.Empty;
			string item8 = string.Empty;
			string item9 = string.Empty;
			string item10 = string.Empty;
			string item11 = string.Empty;
			string item12 = string.Empty;
			string item13 = string.Empty;
			string item14 = String.Empty;

			string sTemp = String.Empty;
			int indice = 0;
			int milliseconds = 0;
			double dValue;

			// TIME
			for (indice = 0; indice < 4; indice++)
			{
				// Bytes 0..3 are read big-endian as a millisecond count; for example 00 00 30 39
				// gives 12345, shown as "12.345" seconds.
				item1 += byteArrayRecord[indice].ToString("X2");
			}
			milliseconds = System.Convert.ToInt32(item1, 16);
			dValue = milliseconds;
			// calcola il valore in secondi
			item1 = (dValue / 1000).ToString("0.000");

			// COB_ID
			item2 = String.Empty;
			for (indice = 0; indice < 4; indice++)
			{
				// Bytes 4..7 are the COB-ID, big-endian, kept as hex text in item2 and as a number
				// in cobSymbolic for the decoding below.
				item2 += byteArrayRecord[indice + 4].ToString("X2");
			}
			UInt32 cobSymbolic = 0;
			cobSymbolic = System.Convert.ToUInt32(item2, 16);

			// DLC
			item3 = byteArrayRecord[8].ToString();

			// BUFFER
			int iDlc = 0;
			// Byte 9 is the DLC that drives the data loop, clamped to 8 so the loop reads at most
			// bytes 10..17. Byte 8, shown as item3, is a separate field.
			iDlc = byteArrayRecord[9];
			if (iDlc > 8)
				iDlc = 8;

			for (indice = 0; indice < iDlc; indice++)
			{
				item4 = item4 + byteArrayRecord[indice + 10].ToString("X2") + " ";
			}

			// The index/subindex text is built only for full 8-byte frames. The index bytes are
			// swapped to read high byte first: bytes 11=00, 12=20, 13=01 give "2000 01".
			if (iDlc == 8)
			{
				// se 8 byte indice+subindice
				sTemp = byteArrayRecord[12].ToString("X2");
				sTemp += byteArrayRecord[11].ToString("X2");
				sTemp += " ";
				sTemp += byteArrayRecord[13].ToString("X2");
				item9 = sTemp;
			}

			// These bytes are read whatever the DLC is, so the record must always hold at least 18
			// bytes, even for short frames.
			byte spec = byteArrayRecord[10];
			byte spec0 = byteArrayRecord[11];

			byte spec1 = byteArrayRecord[12];
			
			ushort indexAddress = 0;
			byte subIndexAddress = 0;

			// Little-endian index: byte 12 is the high byte. For example 12=0x20 and 11=0x00 give
			// 0x2000. It is compared against m_ReadAddress when matching read answers.
			indexAddress = (ushort)((byteArrayRecord[12] * 256) + byteArrayRecord[11]);
			subIndexAddress = byteArrayRecord[13];

			// assegno gli attributi

			if (cobSymbolic == 0x0)
			{
				item13 = "NMT ";
				if (spec == 0x81)
				{
					// NODE RESET
					item13 = item13 + "RESET NODE " + spec0.ToString();
				}
				else if (spec == 0x82)
				{
					// COMMUNICATION RESET
					item13 = item13 + "RESET COM of NODE " + spec0.ToString();
				}
				item6 = item13;
			}
			else if (cobSymbolic == 0x7E5)
			{
				// LSS Master
				item13 = "LSS MASTER ";
				if (spec == 0x04)
				{
					item13 = item13 + "SWITCH MODE GLOBAL " + spec0.ToString();
				}
				else if (spec == 0x11)
				{
					item13 = item13 + "SET NODE ID " + spec0.ToString();
				}
				else if (spec == 0x13)
				{
					item13 = item13 + "SET BAUDRATE " + spec1.ToString();
				}
				else if (spec == 0x15)
				{
					item13 = item13 + "ACTIVATE BITTIMING";
				}
				else if (spec == 0x17)
				{
					item13 += "STORE PARAMETERS";
				}
				item6 = item13;
			}
			else if (cobSymbolic == 0x7E4)
			{
				// LSS Slave
				item13 = "LSS SLAVE  ";
				if (spec == 0x11)
				{
					item13 += "SET NODE ID ACK";
				}
				else if (spec == 0x13)
				{
					item13 += "SET BAUDRATE ACK";
				}
				else if (spec == 0x15)
				{
					item13 += "ACTIVATE BITTIMING ACK";
				}
				else if (spec == 0x17)
				{
					item13 += "STORE PARAMETERS ACK";
				}

				// Any non-zero byte after the command is reported as an error, except for ACTIVATE
				// BITTIMING (0x15).
				if ((spec0 != 0) && (spec != 0x15))
				{
					// possibile segnalazione errore
					item13 = item13 + " ERROR: " + spec0.ToString();
				}
				item6 = item13;
			}
			else if ((cobSymbolic < 0x780) && (cobSymbolic > 0x700))
			{
				// HEART
				item13 = "HEART BEAT  " + (cobSymbolic - 0x700).ToString();
				// The node number is 1..127. The "  000" format pads it, and the node filter below
				// parses it back with Convert.ToInt32.
				item11 = (cobSymbolic-0x700).ToString("  000");
				if (spec == 0x0)
					item13 += " BOOT-UP";
				else if (spec == 0x04)
					item13 += " STOPPED";
				else if (spec == 0x05)
					item13 += " OPERATIONAL";
				else if (spec == 0x7F)
					item13 += " PRE-OPERATIONAL";
				item6 = item13;
			}
			else if (((cobSymbolic & 0x4000) != 0) || ((cobSymbolic > 0x600) && (cobSymbolic < 0x680)))
			{
				// CSDO o REQ-SDO
				// C40n xxxx yyzz
				// per compatibilità con l'emulatore MyK (il server emulato risponde sempre al client a prescindere che nel pacchetto dal client ci fosse il suo ID)
				if ((cobSymbolic & 0x4000) != 0)
				{
					// For example, 0x4000 | (5<<7) | 3 = 0x4283 decodes as client 3 -> server 5.
					item13 = "CSDO: client " + (cobSymbolic & 0x7F).ToString() + " -> server " + ((cobSymbolic & 0x3F80) / 128).ToString();
					item11 = (cobSymbolic & 0x7F).ToString("  000");
					item12 = ((cobSymbolic & 0x3F80) / 128).ToString("  000");
				}
				else
				{
					item13 = "CSDO: master      -> server " + (cobSymbolic - 0x600).ToString();
					item11 = "MASTER";
					item12 = (cobSymbolic - 0x600).ToString("  000");
				}
				
				// An abort frame carries a 32-bit code in bytes 14..17, little-endian. Reading
				// them from 17 down to 14 builds the hex text high byte first.
				if ((spec) == 0x80)
				{
					// ERROR
					item10 = String.Empty;
					for (indice = 4; indice > 0; indice--)
					{
						item10 += byteArrayRecord[indice + 13].ToString("X2");
					}
					item14 = GetErrorDescription(System.Convert.ToUInt32(item10, 16));
					item6 = "CSDO: " + (cobSymbolic & 0x7F).ToString() + " -> " + ((cobSymbolic & 0x3F80) / 128).ToString() + "   ERROR";
					item8 = "ERROR";
				}
				else if ((spec & 0xF3) == 0x23)
				{
					// ANSWER
					indice = 0;
					// Bits 2..3 of the command byte give the number of unused data bytes. For
					// 0x23, n=0, so 4 bytes are read. For 0x2B, n=2, so 2 bytes are read (bytes
					// 15,14).
					indice = 4 - ((spec & 0x0F) >> 2);
					sTemp = String.Empty;
					for (int ix = indice; ix > 0; ix--)
					{
						sTemp += byteArrayRecord[ix + 13].ToString("X2");
					}
					item5 = sTemp;
					// Converting an empty string throws here. The loop always gives at least 1
					// byte, since n is at most 3.
					UInt32 value = System.Convert.ToUInt32(item5, 16);
					item7 = value.ToString();
					item8 = "VALUE";
					item6 = item8;
				}
				else if ((spec & 0xF3) == 0x21)
				{
					// download con ack
					sTemp = String.Empty;
					for (indice = 4; indice > 0; indice--)
					{
						sTemp += byteArrayRecord[indice + 13].ToString("X2");
					}
					item8 = "DOWN. LEN";
					item6 = "CSDO:  DOWN. LEN = "+System.Convert.ToInt32(sTemp,16).ToString();
				}
				else if ((spec & 0xF3) == 0x40)
				{
					// richiesta di upload, valore segue nella risposta
					item6 = "REQUEST:  " + (cobSymbolic & 0x7F).ToString() + "  ->  " + ((cobSymbolic & 0x3F80) / 128).ToString() + "  ADD: " + item9;
					item8 = "UPLOAD REQ.";
				}
				else
				{
					item8 = "SEGMENT";
					item6 = item8;
				}
			}
			else if (((cobSymbolic & 0x8000) != 0) || ((cobSymbolic > 0x580) && (cobSymbolic < 0x600)))
			{
				// answer from server
				if ((cobSymbolic & 0x8000) != 0)
				{
					item13 = "SSDO: client " + ((cobSymbolic & 0x3F80) / 128).ToString() + " <- server " + (cobSymbolic & 0x7F).ToString();
					item12 = ((cobSymbolic & 0x3F80) / 128).ToString("  000");
					item11 = (cobSymbolic & 0x7F).ToString("  000");
				}
				else
				{
					item13 = "SSDO: master      <- server " + (cobSymbolic - 0x580).ToString();
					item12 = "MASTER";
					item11 = (cobSymbolic-0x580).ToString();
				}

				if ((spec) == 0x80)
				{
					// ERROR
					item10 = String.Empty;
					for (indice = 4; indice > 0; indice--)
					{
						item10 += byteArrayRecord[indice + 13].ToString("X2");
					}
					item14 = GetErrorDescription(System.Convert.ToUInt32(item10, 16));
					item6 = "ANSWER:   " + ((cobSymbolic & 0x3F80) / 128).ToString() + "  <-  " + (cobSymbolic & 0x7F).ToString() + "   ERROR";
					item8 = "ERROR";
				}
				else if ((spec & 0xF3) == 0x43)
				{
					//answer T4
					// ANSWER
					indice = 0;
					// Same byte count rule as the request answer. 0x43 reads 4 bytes, 0x4B reads 2
					// and 0x4F reads 1.
					indice = 4 - ((spec & 0x0F) >> 2);
					sTemp = String.Empty;
					for (int ix = indice; ix > 0; ix--)
					{
						sTemp += byteArrayRecord[ix + 13].ToString("X2");
					}
					item5 = sTemp;
					UInt32 value = System.Convert.ToUInt32(item5, 16);
					item7 = value.ToString();
					item8 = "VALUE";

					item6 = "ANSWER:   " + ((cobSymbolic & 0x3F80) / 128).ToString() + "  <-  " + (cobSymbolic & 0x7F).ToString() + "   VAL = " + item7;

					// inserto controllo per vedere se quanto richiesto da me in lettura
					if ((m_ReadReqFlag) && (((cobSymbolic & 0x3f80) / 128) == m_MykLib.ClientPC_NodeID) && (((cobSymbolic & 0x7F)) == m_ReadServerNodeID) && (indexAddress == m_ReadAddress) && (subIndexAddress == m_ReadSubAddress))
					{
						labelValRead.Text = value.ToString() + "  (hex " + value.ToString("X4") + ")";
						m_ReadReqFlag = false;
					}
				}
				else if ((spec & 0xF3) == 0x41)
				{
					// upload len
					sTemp = String.Empty;
					for (indice = 4; indice > 0; indice--)
					{
						sTemp += byteArrayRecord[indice + 13].ToString("X2");
					}
					item8 = "UPLOAD LEN";
					item6 = "SSDO:  UPLOAD LEN = " + System.Convert.ToInt32(sTemp, 16).ToString();
				}
				else if ((spec & 0xF3) == 0x60)
				{
					// download ack
					item8 = "DOWNLOAD ACK.";
					item6 = item8;
				}
			}
			else if ((cobSymbolic & 0x010000) != 0)
			{
				// MPDO

				item13 = "MPDO: SRC " +(cobSymbolic & 0x7F).ToString() + " -> DST " + (spec & 0x7F).ToString();

				// The value takes bytes 14.. after the 4 header bytes, read little-endian. With
				// DLC 8 this is 4 bytes. A DLC of 4 or less leaves sTemp empty and the conversion
				// throws.
				int dlen = iDlc - 4;
				// item5 sarebbe il valore convertito !!
				sTemp = String.Empty;
				for (indice = dlen; indice > 0; indice--)
				{
					sTemp += byteArrayRecord[indice + 13].ToString("X2");
				}
				item5 = sTemp;
				item7 = System.Convert.ToUInt32(item5, 16).ToString();

				item6 = "WRITE: " + (cobSymbolic & 0x7F).ToString() + " -> " + (spec & 0x7F).ToString() + "   VAL = " + item7;
				item11 = (cobSymbolic & 0x7F).ToString("  000");
				item12 = (spec & 0x7F).ToString("  000");
				item8 = "VALUE";
			}
			else
			{
				// others
				item13 = "OTHERS";
				item6 = item8;
			}
			// FILTERS
			UInt16 iType = 0;
			// The type filter applies only in "selected" mode. The classification repeats the
			// decoding conditions above in the same order, so each frame falls into the same
			// branch it was decoded in.
			if (radioButtonSelected.Checked == true)
			{
				// only if checkbox have been selected
		
				// select kind of package by code (see at the end of this function) type:
				// 1 = CSDO
				// 2 = SSDO NO PC
				// 3 = SSDO PC
				// 4 = MPDO
				// 5 = other

				// determine kind of package
				if (((cobSymbolic & 0x4000) != 0) || ((cobSymbolic > 0x600) && (cobSymbolic < 0x680)))
					iType = 1;
				else if (((cobSymbolic & 0x8000) != 0) || ((cobSymbolic > 0x580) && (cobSymbolic < 0x600)))
				{
					// A server answer counts as type 3 only when it is addressed to this PC's node
					// ID, read at start of monitoring.
					if (((cobSymbolic & 0x3f80) / 128) != m_MykLib.ClientPC_NodeID)
						iType = 2;
					else
						iType = 3;
				}
				else if ((cobSymbolic & 0x010000) != 0)
					iType = 4;
				else
					iType = 5;

				// filter for unselected checkbox
				if ((checkBoxCSDO.Checked == false) && (iType == 1))
					return;
				if ((checkBoxSSDOnoPC.Checked == false) && (iType == 2))
					return;
				if ((checkBoxSSDOPC.Checked == false) && (iType == 3))
					return;
				if ((checkBoxMPDO.Checked == false) && (iType == 4))
					return;

				if ((checkBoxOthers.Checked == false) && (iType == 5))
					return;
			}

			// filter only requests from a node; "MASTER" is no node number, so it never matches a node
			int iNode;
			if ((m_SourceNode > 0) && (item11 != String.Empty) && (!Int32.TryParse(item11, out iNode) || ((m_SourceNode - 1) != iNode)))
				return;

			if ((m_DestNode > 0) && (item12 != String.Empty) && (!Int32.TryParse(item12, out iNode) || ((m_DestNode - 1) != iNode)))
				return;

			// OUTPUT: DATA GRID
			if (checkBoxOnGrid.Checked == true)
			{
				// The grid is cleared once it passes 65000 rows, which bounds memory use. The
				// counter restarts together with it.
				if (m_numRow > 65000)
				{
					// se sono + di 65000 righe resetto il grid
					dataGridViewLog.Rows.Clear();
					m_numRow = 0;
				}

				m_numRow++;
				// The column order here must match the grid design and the tab-separated file row
				// below.
				dataGridViewLog.Rows.Add(item1, item2, item3, item4, item11, item12, item9, item5, item7, item6, item10, item14, item13, item8);
				lblRows.Text = m_numRow.ToString();
			} // checkbox

			// OUTPUT: FILE
			if (checkBoxToFile.Checked == true)
			{
				sTemp = string.Empty;
				sTemp += item1 + System.Convert.ToChar(9);
				sTemp += item2 + System.Convert.ToChar(9);
				sTemp += item3 + System.Convert.ToChar(9);
				sTemp += item4 + System.Convert.ToChar(9);

				sTemp += item11 + System.Convert.ToChar(9);	// client node
				sTemp += item12 + System.Convert.ToChar(9);	// server node

				sTemp += item9 + System.Convert.ToChar(9);
				sTemp += item5 + System.Convert.ToChar(9);
				sTemp += item7 + System.Convert.ToChar(9);

				sTemp += item6 + System.Convert.ToChar(9);
				sTemp += item10 + System.Convert.ToChar(9);
				sTemp += item14 + System.Convert.ToChar(9);

				sTemp += item13 + System.Convert.ToChar(9);
				sTemp += item8 + System.Convert.ToChar(9);

				// The file is opened, appended to and closed for every frame, so each row is
				// written to disk before the next frame.
				AppendRowToCanLogFile(m_MyKLogPath + "\\MyK_CanLog.txt", sTemp);
			} // checkbox
		}

		/// <summary>
		/// description of error code
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		private string GetErrorDescription(UInt32 code)
		{
			string retVal = String.Empty;

			switch(code)
			{
				case(0x05030000):
					retVal = "Toggle (protocol)";
					break;
				case(0x05040000):
					retVal = "Timeout";
					break;
				case(0x05040001):
					retVal = "Bad command specifier";
					break;
				case(0x06020000):
					retVal = "Bad multiplexor";
					break;
				case(0x06070010):
					retVal = "Data length mismatch";
					break;
				case(0x05040005):
					retVal = "Out of memory";
					break;
				case(0x06090011):
					retVal = "Bad subindex";
					break;
				case(0x06010002):
					retVal = "Read Only";
					break;
				case(0x06010001):
					retVal = "Write Only";
					break;
				case(0x08000000):
					retVal = "General error";
					break;
				case(0x08000022):
					retVal = "Device state";
					break;
				default:
					retVal = "Unknown";
					break;
			}

			return retVal;
		}

		/// <summary>
		/// start stop monitor mode
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnStartStop_Click(object sender, System.EventArgs e)
		{
			if (VerifySystemStatusOK(true, false, false) == false)
				return;

			if (m_LogIsRunning == false)
			{
				btnStartStop.Text = "Stop Monitor";

				// pulisce buffer di ricezione
				byte[] byteArrayRecord = new byte[65536];
				UInt32 numOfRecords = 0;
				// perchè cancello la ricezione precedente (non mi interessa)
				m_MykLib.MyK_CAN_RxMessage(ref numOfRecords, byteArrayRecord);

				// get myk can configuration settings
				byte nodeID = 0;
				byte nodeBaudRate = 0;
				// The PC node ID must be read before monitoring starts. The SSDO type filter and
				// read-answer matching both depend on it.
				m_MykLib.MyK_GetCANSettings(ref nodeID, ref nodeBaudRate);
				m_MykLib.ClientPC_NodeID = nodeID;
                
				acqList.Clear();

				// switch myk to monitor mode
				m_MykLib.MyK_SetMode(2);

                // Wait after switching mode, then drain again to drop the empty packet the device
                // sends at the first read.
                System.Threading.Thread.Sleep(100);

                // pulisce buffer di ricezione per il primo pacchetto vuoto
				byteArrayRecord = new byte[65536];
                numOfRecords = 0;
                m_MykLib.MyK_CAN_RxMessage(ref numOfRecords, byteArrayRecord);


				m_LogIsRunning = true;
				timerCAN.Enabled = true;
				return;
			}

			btnStartStop.Text = "Start Monitor";

			// switch myk to normal mode
			m_MykLib.MyK_SetMode(0);

			timerCAN.Enabled = false;
			m_LogIsRunning = false;

			System.Threading.Thread.Sleep(200);
			// pulisce buffer di ricezione
			byte[] byteArrayRecord1 = new byte[65536];
			UInt32 numOfRecords1 = 0;
			m_MykLib.MyK_CAN_RxMessage(ref numOfRecords1, byteArrayRecord1);
		}

		/// <summary>
		/// read the received records and decode each whole one
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void timerCAN_Tick(object sender, System.EventArgs e)
		{
			byte[] byteArrayRecord = new byte[65536];
			UInt32 numOfBytes = 0;
			m_MykLib.MyK_CAN_RxMessage(ref numOfBytes, byteArrayRecord);
			for (int i = 0; i < numOfBytes; i++)
			{
				acqList.Add(byteArrayRecord[i]);
			}
			// a record is 18 bytes; a record that can't be decoded is counted and skipped
			while (acqList.Count >= 18)
			{
				acqListArray = (byte[])acqList.GetRange(0, 18).ToArray(typeof(byte));
				acqList.RemoveRange(0, 18);
				try
				{
					DecodeRecordCan(acqListArray);
				}
				catch
				{
					m_numGenericErrors++;
				}
			}
		}

		/// <summary>
		/// clear row log
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnClear_Click(object sender, System.EventArgs e)
		{
			dataGridViewLog.Rows.Clear();
			m_numRow = 0;
			lblRows.Text = m_numRow.ToString();
		}
		
		/// <summary>
		/// send message to a node
		/// </summary>
		private void SendMessageCAN()
		{
			try
			{
				string sValue = string.Empty;

				// Sending requires monitor mode to be running. The answer is only seen through
				// DecodeRecordCan.
				if (VerifySystemStatusOK(true, true, false) == false)
					return;

				labelValRead.Text = string.Empty;

				byte destNodeID = 0;
				sValue = textNodeID.Text;
				destNodeID = System.Convert.ToByte(sValue);
				m_ReadServerNodeID = destNodeID;

				sValue = textAddress.Text;
				m_ReadAddress = System.Convert.ToUInt16(sValue, 16);
				// m_ContatoreDebug is added to the address typed in. Matching the answer uses the
				// adjusted address.
				m_ReadAddress += m_ContatoreDebug;

				sValue = textBoxSubIndex.Text;
				m_ReadSubAddress = System.Convert.ToByte(sValue, 16);

				if (m_ReadModbusMode == true)
				{
					// se modbus devo scomporre indirizzo e formattare con 0x55
					int localQuotient, localRemainder;
					// In Modbus mode the typed 16-bit register is split across index and subindex.
					// For example, register 0x1234 becomes index 0x5512 and subindex 0x34.
					localQuotient = Math.DivRem(m_ReadAddress, 256, out localRemainder);
					m_ReadAddress = (ushort)((0x55 * 256) + localQuotient);
					m_ReadSubAddress = (byte)localRemainder;
				}

				// client PC ID
				m_MykLib.MyK_CAN_TxMessage(m_MykLib.ClientPC_NodeID, destNodeID, m_ReadAddress, m_ReadSubAddress);
				// The flag is set only after a successful send, so a conversion error never leaves
				// a read pending.
				m_ReadReqFlag = true;
			}
			catch (System.Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// send message to a node
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonSend_Click(object sender, System.EventArgs e)
		{
			SendMessageCAN();
		}

		/// <summary>
		/// radio button select
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void radioButtonAll_CheckedChanged(object sender, System.EventArgs e)
		{
			dataGridViewLog.Rows.Clear();
			m_numRow = 0;
			lblRows.Text = m_numRow.ToString();
		}

		/// <summary>
		/// modbus mode change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxModbus_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxModbus.Checked == true)
				m_ReadModbusMode = true;
			else
				m_ReadModbusMode = false;

			SetReadControls();
			SetReadFrame();
		}

		/// <summary>
		/// set visualizzation of objects for read/write frame
		/// </summary>
		private void SetReadControls()
		{
			if (m_ReadModbusMode == true)
			{
				labelSubIndex.Enabled = false;
				textBoxSubIndex.Enabled = false;
			}
			else
			{
				labelSubIndex.Enabled = true;
				textBoxSubIndex.Enabled = true;
			}
		}

		/// <summary>
		/// update of read/write frame
		/// </summary>
		private void SetReadFrame()
		{
			// init variables
			string sValue = textAddress.Text;
			UInt16 iAddress;
			// TryParse leaves iAddress and iSubIndex at 0 for bad text, for example while a box is
			// being edited and empty.
			UInt16.TryParse(sValue, System.Globalization.NumberStyles.HexNumber, null,out iAddress);
			sValue = textBoxSubIndex.Text;
			byte iSubIndex;
			Byte.TryParse(sValue, System.Globalization.NumberStyles.HexNumber, null, out iSubIndex);

			int localQuotient = 0;
			int localRemainder = 0;
			localQuotient = Math.DivRem(iAddress, 256, out localRemainder);

			// in modbus sostituire la prima parte con 55
			if (m_ReadModbusMode == true)
			{
				// modbus, la prima parte è 55
				labelIndex1.Text = localQuotient.ToString("X2");
				labelIndex2.Text = "55";
				labelIndex3.Text = localRemainder.ToString("X2");
			}
			else
			{
				labelIndex1.Text = localRemainder.ToString("X2");
				labelIndex2.Text = localQuotient.ToString("X2");
				labelIndex3.Text = iSubIndex.ToString("X2");
			}
		}

		/// <summary>
		/// when text change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textAddress_TextChanged(object sender, System.EventArgs e)
		{
			SetReadFrame();
		}

		/// <summary>
		/// when text change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxSubIndex_TextChanged(object sender, System.EventArgs e)
		{
			SetReadFrame();
		}

		/// <summary>
		/// send message to write a node
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonWrite_Click(object sender, System.EventArgs e)
		{
			try
			{
				string sValue = string.Empty;
				if (VerifySystemStatusOK(true, true, false) == false)
					return;

				byte destNodeID = 0;
				sValue = textNodeID.Text;
				destNodeID = System.Convert.ToByte(sValue);
				m_ReadServerNodeID = destNodeID;

				sValue = textAddress.Text;
				m_ReadAddress = System.Convert.ToUInt16(sValue, 16);

				sValue = textBoxSubIndex.Text;
				m_ReadSubAddress = System.Convert.ToByte(sValue, 16);

				int localQuotient, localRemainder;
				if (m_ReadModbusMode == true)
				{
					// se modbus devo scomporre indirizzo e formattare con 0x55
					localQuotient = Math.DivRem(m_ReadAddress, 256, out localRemainder);
					m_ReadAddress = (ushort)((0x55 * 256) + localQuotient);
					m_ReadSubAddress = (byte)localRemainder;
				}

				// value to send
				UInt32 dValue = 0;
				sValue = textBoxValue.Text;
				// A "0x" prefix selects hex, and otherwise the value is parsed as decimal.
				// Convert.ToUInt32 with base 16 accepts the prefix.
				if ((sValue.Length >= 2) && (sValue.Substring(0, 2).ToUpper() == "0X"))
				{
					dValue = System.Convert.ToUInt32(sValue, 16);
				}
				else
				{
					dValue = System.Convert.ToUInt32(sValue);
				}
				// comboBytes gives the data length sent with the value.
				byte dbytes = System.Convert.ToByte(comboBytes.Text);

				// client PC ID
				m_MykLib.MyK_CAN_TxMessageToWrite(m_MykLib.ClientPC_NodeID, destNodeID, m_ReadAddress, m_ReadSubAddress, dbytes, dValue);
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		
		// --------------------------------------------
		// CheckBox' events
		// --------------------------------------------

		/// <summary>
		/// show on grid checkbox
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxOnGrid_CheckedChanged(object sender, EventArgs e)
		{
			dataGridViewLog.Rows.Clear();
			m_numRow = 0;
			lblRows.Text = m_numRow.ToString();
		}

		// filters
		private void checkBoxCSDO_CheckedChanged(object sender, EventArgs e)
		{
			dataGridViewLog.Rows.Clear();
			m_numRow = 0;
			lblRows.Text = m_numRow.ToString();
		}

		private void checkBoxSSDOnoPC_CheckedChanged(object sender, EventArgs e)
		{
			dataGridViewLog.Rows.Clear();
			m_numRow = 0;
			lblRows.Text = m_numRow.ToString();
		}

		private void checkBoxSSDOPC_CheckedChanged(object sender, EventArgs e)
		{
			dataGridViewLog.Rows.Clear();
			m_numRow = 0;
			lblRows.Text = m_numRow.ToString();
		}

		private void checkBoxMPDO_CheckedChanged(object sender, EventArgs e)
		{
			dataGridViewLog.Rows.Clear();
			m_numRow = 0;
			lblRows.Text = m_numRow.ToString();
		}

		private void checkBoxNMT_CheckedChanged(object sender, EventArgs e)
		{
			dataGridViewLog.Rows.Clear();
			m_numRow = 0;
			lblRows.Text = m_numRow.ToString();
		}

		private void checkBoxOthers_CheckedChanged(object sender, EventArgs e)
		{
			dataGridViewLog.Rows.Clear();
			m_numRow = 0;
			lblRows.Text = m_numRow.ToString();
		}

		private void radioButtonSelected_CheckedChanged(object sender, EventArgs e)
		{
			dataGridViewLog.Rows.Clear();
			m_numRow = 0;
			lblRows.Text = m_numRow.ToString();
		}

		// node filters: the combo index is the node + 1 (0 = ALL)
		private void comboSource_SelectedIndexChanged(object sender, EventArgs e)
		{
			m_SourceNode = comboSource.SelectedIndex;
			dataGridViewLog.Rows.Clear();
			m_numRow = 0;
			lblRows.Text = m_numRow.ToString();
		}

		private void comboDest_SelectedIndexChanged(object sender, EventArgs e)
		{
			m_DestNode = comboDest.SelectedIndex;
			dataGridViewLog.Rows.Clear();
			m_numRow = 0;
			lblRows.Text = m_numRow.ToString();
		}

		// ------------------------------------
		// AREA PER GESTIONE APPOSITA
		// ------------------------------------

		/// <summary>
		/// if an error occurred, write on status bar
		/// </summary>
		/// <param name="strMessage"></param>
		private void WriteToStatusBar(string strMessage)
		{
			toolStripStatusLabelErr.Text = strMessage;
		}

		/// <summary>
		/// get directory name from full path
		/// </summary>
		private string GetDirFromPath(string dirPath)
		{
			string retVal = string.Empty;
			// If there is no backslash, LastIndexOf returns -1 and the whole string is returned.
			// The same applies to the two helpers below.
			int index = dirPath.LastIndexOf("\\");
			retVal = dirPath.Substring(index + 1);
			return retVal;
		}

		private string GetLastFieldFromMyKPath(string dirPath)
		{
			string retVal = string.Empty;
			int index = dirPath.LastIndexOf("/");
			retVal = dirPath.Substring(index + 1);
			return retVal;
		}

		private string GetExtFromFileName(string fileName)
		{
			string retVal = string.Empty;
			int index = fileName.LastIndexOf(".");
			retVal = fileName.Substring(index + 1);
			return retVal;
		}

		/// <summary>
		/// add row to a file (open, write and close)
		/// </summary>
		public void AppendRowToMykLogFile(string strFilename, string strRow)
		{
			StreamWriter sw = null;
			try
			{
				// Create an instance of StreamWriter to write text to a file.
				sw = new StreamWriter(strFilename, true);
				DateTime now = DateTime.Now;
				string column1 = now.Day.ToString("00") + "/" + now.Month.ToString("00") + "/" + now.Year.ToString("0000") + " ";
				// Seconds are zero-padded like the minutes, for example 9 seconds is written as "09".
				column1 = column1 + now.Hour.ToString("00") + ":" + now.Minute.ToString("00") + ":" + now.Second.ToString("00") + "." + now.Millisecond.ToString("000") + "     ";
				sw.WriteLine(column1 + strRow);
			}
			finally
			{
				// Close the writer regardless of what happens.
				if (sw != null)
					sw.Close();
			}
		}

		/// <summary>
		/// add row to a file (open, write and close)
		/// </summary>
		public void AppendRowToCanLogFile(string strFilename, string strRow)
		{
			StreamWriter sw = null;
			try
			{
				// Create an instance of StreamWriter to write text to a file.
				sw = new StreamWriter(strFilename, true);
				DateTime now = DateTime.Now;
				string column1 = now.Day.ToString("00") + "/" + now.Month.ToString("00") + "/" + now.Year.ToString("0000") + " ";
				column1 = column1 + now.Hour.ToString("00") + ":" + now.Minute.ToString("00") + ":" + now.Second.ToString("00") + "." + now.Millisecond.ToString("000") + "     ";
				sw.WriteLine(column1 + strRow);
			}
			finally
			{
				// Close the writer regardless of what happens.
				if (sw != null)
					sw.Close();
			}
		}

		/// <summary>
		/// open file for writing (open only)
		///	</summary>
		public void OpenCanLogFile(string strFilename)
		{
			try
			{
				// false truncates any existing file. If the constructor throws, the previous
				// writer is closed and dropped, and the user is told why.
				m_writerCAN = new StreamWriter(strFilename, false);
			}
			catch (System.Exception ex)
			{
				if (m_writerCAN != null)
				{
					m_writerCAN.Close();
					m_writerCAN = null;
				}
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// close file
		/// </summary>
		public void CloseCanLogFile()
		{
			if (m_writerCAN != null)
			{
				m_writerCAN.Close();
			}
		}

		/// <summary>
		/// write only row
		/// </summary>
		public void AddRowToCanLogFile(string strRow)
		{
			DateTime now = DateTime.Now;
			string column1 = now.Day.ToString("00") + "/" + now.Month.ToString("00") + "/" + now.Year.ToString("0000") + " ";
			column1 = column1 + now.Hour.ToString("00") + ":" + now.Minute.ToString("00") + ":" + now.Second.ToString("00") + "." + now.Millisecond.ToString("000") + "     ";
			// OpenCanLogFile must have succeeded first, or m_writerCAN is null.
			m_writerCAN.WriteLine(column1 + strRow);
		}

		/// <summary>
		/// calculate hard disk space used by directory
		/// </summary>
		private long CalculateDirSpace(string dirPath)
		{
			string[] files = Directory.GetFiles(dirPath, "*", SearchOption.AllDirectories);

			long dirSize = 0;
			for (int i = 0; i < files.Length; i++)
			{
				FileInfo f = new FileInfo(files[i]);
				dirSize += f.Length;
				// Sleep(0) yields the thread on every file, so a large tree does not hog the CPU.
				System.Threading.Thread.Sleep(0);
			}
			return dirSize;
		}

		// ---------------
		// verify system status to avoid errors
		// ---------------
		/// <summary>
		/// verify if connected
		/// </summary>
		/// <returns></returns>
		private bool VerifySystemStatusOK(bool bConnect, bool bCanMode, bool bRS485Mode)
		{
			if ((bConnect == true) && (m_MykLib.m_isMyKConnected == false))
			{
				MessageBox.Show("Attention please! You are not connected!", "MyK Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			if ((bCanMode == true) && (m_LogIsRunning == false))
			{
				MessageBox.Show("Attention please! You are not in Gateway CAN mode!", "MyK Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			if ((bRS485Mode == true) && (m_IsRS485Mode == false))
			{
				MessageBox.Show("Attention please! You are not in Gateway RS485 mode!", "MyK Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// verify if procedure available
		/// </summary>
		/// <returns></returns>
		private bool VerifyProcedureAvailable(bool bCanMode, bool bRS485Mode)
		{
			if ((bCanMode == true) && (m_LogIsRunning == true))
			{
				MessageBox.Show("Attention please! You are in Gateway CAN mode!", "MyK Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			if ((bRS485Mode == true) && (m_IsRS485Mode == true))
			{
				MessageBox.Show("Attention please! You are in Gateway RS485 mode!", "MyK Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		private void treeViewDir_DragDrop(object sender, DragEventArgs e)
		{
			// controllo tutti i flag, qui è completa syncronizzazione, quindi tutti i segreti bloccati
			if (VerifyProcedureAvailable(true, true) == false)
				return;

			//collect the dropped items (store them in an array)
			m_MyFiles = (String[])e.Data.GetData(DataFormats.FileDrop);

			// check all collected data
			if (m_MyFiles.Length > 0)
			{
				// -------------------------
				// select directory where to put dropped item
				// -------------------------

				TreeNode selNode = treeViewDir.SelectedNode;

				if (selNode == null)
				{
					MessageBox.Show("Attention please! Select a valid directory!", "MyK Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// A drop on a file node targets its parent folder. If the parent is not a DIR,
				// m_MyKDirName keeps its previous value.
				if (((MyNodeAttribute)selNode.Tag).Type == "DIR")
				{
					// se directory selezionata, metto dentro la directory, altrimenti metto nel padre
					m_MyKDirName = ((MyNodeAttribute)selNode.Tag).Path;
				}
				else
				{
					// se non è directory, presumo che il parent sia una directory
					if (((MyNodeAttribute)selNode.Parent.Tag).Type == "DIR")
					{
						m_MyKDirName = ((MyNodeAttribute)selNode.Parent.Tag).Path;
					}
				}

				// start backgroundworker: send backup to MyK
				// evito event di overlapping
				if (backgroundWorkerFirst.IsBusy)
				{
					return;
				}


				toolStripProgressGlobal.Visible = true;
				m_backGroundType = 1;
				backgroundWorkerFirst.RunWorkerAsync(1);
			}
		}

		private void treeViewDir_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// background work, type 1: upload the dropped files and directories into m_MyKDirName
		/// </summary>
		private void backgroundWorkerFirst_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			if (m_backGroundType != 1)
				return;

			m_globalSize = 0;
			m_valueProgressBar = 0;
			foreach (string pathPC in m_MyFiles)
			{
				if (Directory.Exists(pathPC))
					m_globalSize += CalculateDirSpace(pathPC);
				else
					m_globalSize += new FileInfo(pathPC).Length;
			}

			long sentSize = 0;
			foreach (string pathPC in m_MyFiles)
			{
				sentSize = UploadToMyK(pathPC, m_MyKDirName, sentSize);
			}
		}

		/// <summary>
		/// upload a file, or a directory with all its content, into a MyK directory
		/// </summary>
		/// <returns>bytes sent so far</returns>
		private long UploadToMyK(string pathPC, string dirMyK, long sentSize)
		{
			string pathMyK = dirMyK + "/" + Path.GetFileName(pathPC);
			if (Directory.Exists(pathPC))
			{
				m_MykLib.MyK_MakeDirectory(pathMyK);
				foreach (string entryPC in Directory.GetFileSystemEntries(pathPC))
				{
					sentSize = UploadToMyK(entryPC, pathMyK, sentSize);
				}
				return sentSize;
			}

			m_MykLib.MyK_WriteFile(pathPC, pathMyK);
			sentSize += new FileInfo(pathPC).Length;
			if (m_globalSize > 0)
				m_valueProgressBar = (int)(sentSize * 100 / m_globalSize);
			backgroundWorkerFirst.ReportProgress(m_valueProgressBar);
			return sentSize;
		}

		private void backgroundWorkerFirst_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			toolStripProgressGlobal.Value = m_valueProgressBar;
		}

		private void backgroundWorkerFirst_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			toolStripProgressGlobal.Visible = false;
			if (e.Error != null)
				MessageBox.Show(e.Error.Message);
			LoadMyKStructure();
		}
	}
}
