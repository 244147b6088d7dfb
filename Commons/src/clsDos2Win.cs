/*
 * Converts text in a single-byte DOS Persian encoding into .NET strings through a 256-entry byte
 * table. It reads delimited records from such files into a text file, a DataGridView or a
 * DataTable. getChar maps one byte, and getStr maps a field while reversing its order but keeping
 * runs of Latin letters and digits forward. openFileForRead loads the whole file into allBytes and
 * resets pos, and hasNextRecord and getNextRecord then walk that buffer, so a file must be opened
 * first and the position persists between calls. convertTextFile and loadFileToGrid drive that
 * loop, while ConvertToDataTable uses its own instance and buffer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace Commons
{
    public class DosToWin
    {
        /// <summary>
        /// Indexed directly by byte value; entries whose hasEqual stays false fall back to the
        /// rules in getChar.
        /// </summary>
        public charDetail[] chars = null;

        public DosToWin()
        {
            // All 256 entries are created so any byte can be looked up without a null check.
            chars = new charDetail[256];
            for (int i = 0; i < 256; i++)
            {
                chars[i] = new charDetail();
                chars[i].bCode = (byte)i;
                chars[i].hasEqual = false;
            }
            // Bytes 40 and 41 are swapped, and byte 44 becomes the same comma character that
            // ConvertToDataTable splits on. Many letter entries end with a space that appears in
            // the output. Bytes 176–223 and 255 get no entry.
            chars[32].equal = " ";
            chars[32].hasEqual = true;
            chars[40].equal = ")";
            chars[40].hasEqual = true;
            chars[41].equal = "(";
            chars[41].hasEqual = true;
            chars[44].equal = "،";
            chars[44].hasEqual = true;
            chars[128].equal = "0";
            chars[128].hasEqual = true;
            chars[129].equal = "1";
            chars[129].hasEqual = true;
            chars[130].equal = "2";
            chars[130].hasEqual = true;
            chars[131].equal = "3";
            chars[131].hasEqual = true;
            chars[132].equal = "4";
            chars[132].hasEqual = true;
            chars[133].equal = "5";
            chars[133].hasEqual = true;
            chars[134].equal = "6";
            chars[134].hasEqual = true;
            chars[135].equal = "7";
            chars[135].hasEqual = true;
            chars[136].equal = "8";
            chars[136].hasEqual = true;
            chars[137].equal = "9";
            chars[137].hasEqual = true;
            chars[138].equal = "،";
            chars[138].hasEqual = true;
            chars[139].equal = "ـ";
            chars[139].hasEqual = true;
            chars[140].equal = "؟";
            chars[140].hasEqual = true;
            chars[141].equal = "آ";
            chars[141].hasEqual = true;
            chars[142].equal = "ئ";
            chars[142].hasEqual = true;
            chars[143].equal = "ء";
            chars[143].hasEqual = true;
            chars[144].equal = "ا"; // ا
            chars[144].hasEqual = true;
            chars[145].equal = "ا"; // ا
            chars[145].hasEqual = true;
            chars[146].equal = "ب ";
            chars[146].hasEqual = true;
            chars[147].equal = "ب";
            chars[147].hasEqual = true;
            chars[148].equal = "پ ";
            chars[148].hasEqual = true;
            chars[149].equal = "پ";
            chars[149].hasEqual = true;
            chars[150].equal = "ت ";
            chars[150].hasEqual = true;
            chars[151].equal = "ت";
            chars[151].hasEqual = true;
            chars[152].equal = "ث ";
            chars[152].hasEqual = true;
            chars[153].equal = "ث";
            chars[153].hasEqual = true;
            chars[154].equal = "ج ";
            chars[154].hasEqual = true;
            chars[155].equal = "ج";
            chars[155].hasEqual = true;
            chars[156].equal = "چ ";
            chars[156].hasEqual = true;
            chars[157].equal = "چ";
            chars[157].hasEqual = true;
            chars[158].equal = "ح ";
            chars[158].hasEqual = true;
            chars[159].equal = "ح";
            chars[159].hasEqual = true;
            chars[160].equal = "خ ";
            chars[160].hasEqual = true;
            chars[161].equal = "خ";
            chars[161].hasEqual = true;
            chars[162].equal = "د";
            chars[162].hasEqual = true;
            chars[163].equal = "ذ";
            chars[163].hasEqual = true;
            chars[164].equal = "ر";
            chars[164].hasEqual = true;
            chars[165].equal = "ز";
            chars[165].hasEqual = true;
            chars[166].equal = "ژ";
            chars[166].hasEqual = true;
            chars[167].equal = "س ";
            chars[167].hasEqual = true;
            chars[168].equal = "س";
            chars[168].hasEqual = true;
            chars[169].equal = "ش ";
            chars[169].hasEqual = true;
            chars[170].equal = "ش";
            chars[170].hasEqual = true;
            chars[171].equal = " ص";
            chars[171].hasEqual = true;
            chars[172].equal = "ص";
            chars[172].hasEqual = true;
            chars[173].equal = "ض ";
            chars[173].hasEqual = true;
            chars[174].equal = "ض";
            chars[174].hasEqual = true;
            chars[175].equal = "ط";
            chars[175].hasEqual = true;
            chars[224].equal = "ظ";
            chars[224].hasEqual = true;
            chars[225].equal = "ع "; // ع
            chars[225].hasEqual = true;
            chars[226].equal = "ع "; // ع
            chars[226].hasEqual = true;
            chars[227].equal = "ع";
            chars[227].hasEqual = true;
            chars[228].equal = "ع";
            chars[228].hasEqual = true;
            chars[229].equal = "غ ";
            chars[229].hasEqual = true;
            chars[230].equal = "غ ";
            chars[230].hasEqual = true;
            chars[231].equal = "غ";
            chars[231].hasEqual = true;
            chars[232].equal = "غ";
            chars[232].hasEqual = true;
            chars[233].equal = "ف ";
            chars[233].hasEqual = true;
            chars[234].equal = "ف";
            chars[234].hasEqual = true;
            chars[235].equal = "ق ";
            chars[235].hasEqual = true;
            chars[236].equal = "ق";
            chars[236].hasEqual = true;
            chars[237].equal = "ک ";
            chars[237].hasEqual = true;
            chars[238].equal = "ک";
            chars[238].hasEqual = true;
            chars[239].equal = "گ ";
            chars[239].hasEqual = true;
            chars[240].equal = "گ";
            chars[240].hasEqual = true;
            chars[241].equal = "ل ";
            chars[241].hasEqual = true;
            chars[242].equal = "لا";
            chars[242].hasEqual = true;
            chars[243].equal = "ل";
            chars[243].hasEqual = true;
            chars[244].equal = "م ";
            chars[244].hasEqual = true;
            chars[245].equal = "م";
            chars[245].hasEqual = true;
            chars[246].equal = "ن ";
            chars[246].hasEqual = true;
            chars[247].equal = "ن";
            chars[247].hasEqual = true;
            chars[248].equal = "و";
            chars[248].hasEqual = true;
            chars[249].equal = "ه ";
            chars[249].hasEqual = true;
            chars[250].equal = "ه";
            chars[250].hasEqual = true;
            chars[251].equal = "ه";
            chars[251].hasEqual = true;
            chars[252].equal = "ي "; // ي
            chars[252].hasEqual = true;
            chars[253].equal = "ي "; // ي
            chars[253].hasEqual = true;
            chars[254].equal = "ي";
            chars[254].hasEqual = true;
        }
        /// <summary>
        /// The table entry is checked first. Otherwise bytes 0–20 are dropped as empty strings, and
        /// any other byte becomes the Unicode character with the same code, so byte 65 gives "A".
        /// </summary>
        public string getChar(byte bCode)
        {
            if (chars[bCode].hasEqual)
            {
                return chars[bCode].equal;
            }
            else if (bCode <= 20)
            {
                return "";
            }
            else
            {
                return char.ConvertFromUtf32(bCode);
            }
        }

        /// <summary>
        /// Builds the result right to left: each ordinary byte's text is prepended to retVal. Runs
        /// of ASCII digits, ASCII letters and bytes 128–137 gather in tmpVal in forward order and
        /// are prepended as one block. For example, the bytes of "ab cd" give "ab", then " ab",
        /// then "cd ab". Null or empty input gives an empty string, and Trim strips spaces left by
        /// table entries.
        /// </summary>
        public string getStr(byte[] bCodes)
        {
            if (bCodes == null) return "";
            if (bCodes.Length == 0) return "";
            string retVal = "";
            string tmpVal = "";
            bool hasStarted = true;
            for (int i = 0; i < bCodes.Length; i++)
            {
                if (bCodes[i] >= '0' && bCodes[i] <= '9' ||
                    bCodes[i] >= 'A' && bCodes[i] <= 'Z' ||
                    bCodes[i] >= 'a' && bCodes[i] <= 'z' ||
                    bCodes[i] >= 128 && bCodes[i] <= 137)
                {
                    hasStarted = false;
                }
                else
                {
                    hasStarted = true;
                    // Flushes the pending run before the current byte is prepended, so the run
                    // stays in front of that byte.
                    retVal = tmpVal + retVal;
                    tmpVal = "";
                }

                if (hasStarted)
                {
                    retVal = getChar(bCodes[i]) + retVal;
                }
                else
                {
                    tmpVal += getChar(bCodes[i]);
                }
            }
            retVal = tmpVal + retVal;
            return retVal.Trim();
        }
        /// <summary>
        /// Maps each byte to the Unicode character with the same code, without table lookup,
        /// dropping or reordering; bytes 65 and 66 give "AB".
        /// </summary>
        public string getEqualStr(byte[] bCodes)
        {
            if (bCodes == null) return "";
            if (bCodes.Length == 0) return "";
            string retVal = "";
            for (int i = 0; i < bCodes.Length; i++)
            {
                retVal += char.ConvertFromUtf32(bCodes[i]);
            }
            return retVal;
        }
        private BinaryReader binReader = null;
        private string delimiterStr = "";
        private string inFileName = "";

        /// <summary>
        /// Holds the whole input file in memory; pos is the index of the next unread byte, shared
        /// by getNextRecord and hasNextRecord.
        /// </summary>
        private byte[] allBytes = null;
        private int pos = 0;

        /// <summary>
        /// Calling this again restarts reading from the first byte. File.ReadAllBytes throws if the
        /// file cannot be read.
        /// </summary>
        public void openFileForRead(string inputFileName, string delimiter)
        {
            delimiterStr = delimiter;
            inFileName = inputFileName;
            allBytes = File.ReadAllBytes(inputFileName);
            pos = 0;
        }
        public void closeFile()
        {
            try { binReader.Close(); }
            catch { }
        }
        /// <summary>
        /// Reads from pos up to byte 13, splitting fields at bytes equal to the first delimiter
        /// character and decoding each field with getStr. For example, the bytes "a,b" followed by
        /// CR LF, with delimiter ",", give the fields "a" and "b". Returns null once the buffer is
        /// used up.
        /// </summary>
        public String[] getNextRecord()
        {
            if (allBytes == null) return null;
            if (allBytes.Length == 0) return null;
            if (pos >= allBytes.Length) return null;
            List<byte> record = new List<byte>();
            List<string> colList = new List<string>();
            byte b;

            bool hasNextChar = pos < allBytes.Length;
            if (!hasNextChar) return null;
            while (hasNextChar)
            {
                b = allBytes[pos];
                pos++;
                if (b == 13)
                {
                    // The byte after CR, normally LF, is consumed and discarded.
                    b = allBytes[pos];
                    pos++;
                    colList.Add(getStr(record.ToArray()));
                    record.Clear();
                    return colList.ToArray();

                }
                else if (char.ConvertFromUtf32(b).Equals(char.ConvertFromUtf32(Convert.ToByte(delimiterStr[0]))))
                {
                    colList.Add(getStr(record.ToArray()));
                    record.Clear();
                }
                else
                {
                    record.Add(b);
                }

                hasNextChar = pos < allBytes.Length;
            }

            // At end of file without a final CR, the last open field in record is added to the
            // result.
            colList.Add(getStr(record.ToArray()));
            if (colList.Count == 0) return null;

            return colList.ToArray();

        }
        public bool hasNextRecord()
        {
            if (allBytes == null) return false;
            if (allBytes.Length == 0) return false;
            if (pos >= allBytes.Length) return false;
            return true;
        }
        /// <summary>
        /// Counts lines with File.ReadAllLines, independently of the reader. That method ends lines
        /// at CR, LF or CR LF, whereas getNextRecord ends records only at CR.
        /// </summary>
        public int getRecordsCount(string inputFileName)
        {
            string[] lines = File.ReadAllLines(inputFileName);
            if (lines == null) return 0;
            return lines.Length;
        }
        /// <summary>
        /// Returns without creating the output if the input is missing, and otherwise overwrites
        /// the output. Each record is rejoined with the full delimiter string and ended with CR LF.
        /// UTF8Encoding(true) only affects GetPreamble, so GetBytes writes no byte order mark.
        /// </summary>
        public void convertTextFile(string inputFileName, string outputFileName, string delimiter)
        {
            if (!File.Exists(inputFileName)) return;
            openFileForRead(inputFileName, delimiter);
            string[] cols;

            string toWriteInFile = "";
            FileStream outf = File.Create(outputFileName);
            while (hasNextRecord())
            {
                cols = getNextRecord();

                toWriteInFile = "";
                if (cols != null)
                    if (cols.Length > 0)
                    {
                        toWriteInFile = cols[0];
                        for (int i = 1; i < cols.Length; i++)
                            toWriteInFile += delimiter + cols[i];
                    }
                toWriteInFile = toWriteInFile + char.ConvertFromUtf32(13) + char.ConvertFromUtf32(10);

                byte[] info = new UTF8Encoding(true).GetBytes(toWriteInFile);
                outf.Write(info, 0, info.Length);
            }

            outf.Close();
        }

        /// <summary>
        /// Adds co read-only, auto-sized columns named column1 to columnN.
        /// </summary>
        private void createColoumns(DataGridView dgv1, int co)
        {
            int clmNo = 0;
            for (int i = 0; i < co; i++)
            {
                clmNo++;
                string clmNa = "column" + clmNo.ToString();
                int colIndex = dgv1.Columns.Add(clmNa, clmNa);
                dgv1.Columns[colIndex].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgv1.Columns[colIndex].ReadOnly = true;
            }
        }
        /// <summary>
        /// Row ind must already exist and have at least record.Count cells.
        /// </summary>
        private void addRecordToGrid(List<string> record, DataGridView dgv1, int ind)
        {
            int rowIndex = ind;
            for (int i = 0; i < record.Count; i++)
            {
                dgv1.Rows[rowIndex].Cells[i].Value = record[i];
            }
        }
        public void loadFileToGrid(string inputFileName, DataGridView dgv1, string delimiter, ProgressBar progress,Label lblCount)
        {
            loadFileToGrid(inputFileName, dgv1, delimiter, true,progress,lblCount);
        }

        /// <summary>
        /// Clears the grid before checking the file, so a missing file leaves it empty. The first
        /// non-empty record fixes the column count, and each string array is spread over a row's
        /// cells as the params values. progress.Maximum comes from getRecordsCount and rises by 1
        /// per record read, while lblCount shows the rows added.
        /// </summary>
        public void loadFileToGrid(string inputFileName, DataGridView dgv1, string delimiter, bool showAllRecords, ProgressBar progress, Label lblCount)
        {
            if (progress != null)
                progress.Value = 0;
            if(lblCount!=null)
                lblCount.Text = "0";
            int counter = 0;

            dgv1.Rows.Clear();
            dgv1.Columns.Clear();
            if (!File.Exists(inputFileName)) return;
            openFileForRead(inputFileName, delimiter);
            string[] cols;
            if (progress != null)
                progress.Maximum = getRecordsCount(inputFileName);
            while (hasNextRecord())
            {
                cols = getNextRecord();
                if (cols != null)
                    if (cols.Length > 0)
                    {
                        if (counter == 0)
                        {
                            createColoumns(dgv1, cols.Length);
                        }
                        counter++;
                        dgv1.Rows.Add(cols);
                    }
                if (progress != null)
                    progress.Value += 1;
                if (lblCount != null)
                    lblCount.Text = counter.ToString();
            }
        }
        /// <summary>
        /// Writes every non-new row as delimiter-joined UTF-8 with CR LF; a null cell value is
        /// written as an empty field.
        /// </summary>
        public void saveGridInTextFile(DataGridView dgv1, string outputFileName, string delimiter)
        {
            FileStream outf = File.Create(outputFileName);
            string toWriteInFile = "";
            foreach (DataGridViewRow row in dgv1.Rows)
            {
                // Skips the placeholder row for new entries so it is not written as a blank line.
                if (row.IsNewRow) continue;
                toWriteInFile = Convert.ToString(row.Cells[0].Value);
                // Uses the grid's column count, so every row writes the same number of fields.
                for (int i = 1; i < dgv1.Columns.Count; i++)
                {
                    toWriteInFile = toWriteInFile + delimiter + Convert.ToString(row.Cells[i].Value);
                }
                toWriteInFile = toWriteInFile + char.ConvertFromUtf32(13) + char.ConvertFromUtf32(10);

                byte[] info = new UTF8Encoding(true).GetBytes(toWriteInFile);
                outf.Write(info, 0, info.Length);
            }
            outf.Close();
        }
        /// <summary>
        /// Reads a DOS Persian stream into a DataTable whose columns grow to fit the widest record;
        /// fields are split on the Persian comma produced by getStr.
        /// </summary>
        public static System.Data.DataTable ConvertToDataTable(Stream stream)
        {
            System.Data.DataTable retVal = null;
            // Needs a stream with a known Length and reads from its current position, loading the
            // whole content before parsing.
            byte[] allBytes = new byte[stream.Length];
            stream.Read(allBytes, 0, (int)stream.Length);
            DosToWin dos2Win = new DosToWin();
            retVal = new System.Data.DataTable();
            int rowIndex = -1;
            // After the inner loop breaks on CR, i already points past it, and the for step skips
            // one more byte, the LF. An empty line between two CR LF pairs yields a row with one
            // empty value.
            for (int i = 0; i < allBytes.Length; i++)
            {
                List<byte> record = new List<byte>();

                byte b;
                // Stops at byte 13 or at the end of the array, so a record without a trailing CR
                // ends with the data.
                while (i < allBytes.Length)
                {
                    b = allBytes[i];
                    if (b == 13)
                    {
                        i++;
                        break;
                    }
                    record.Add(b);
                    i++;
                }
                                
                rowIndex++;
                string tmpStr = dos2Win.getStr(record.ToArray());
                // getStr reverses the line, so fields come out last first, and reversing the split
                // parts restores file order. For example, with the bytes "a,b", byte 44 maps to
                // the comma character and getStr yields "b", comma, "a". The loop below then
                // produces "a" and "b".
                string[] parts = tmpStr.Split('،');
                string[] values = new string[parts.Length];

                for (int j = 0; j < parts.Length; j++)
                {
                    values[j] = parts[parts.Length - 1 - j].Trim().Replace(',', '،');
                }

                // Adds columns as wider rows appear. Earlier rows get DBNull in the new columns,
                // and shorter rows leave their trailing columns at DBNull.
                if (values.Length > retVal.Columns.Count)
                {
                    for (int j = retVal.Columns.Count; j < values.Length; j++)
                    {
                        // Unnamed columns get the DataTable default names Column1, Column2 and so
                        // on.
                        System.Data.DataColumn col = new System.Data.DataColumn();
                        col.DataType = typeof(string);
                        retVal.Columns.Add(col);

                    }
                }
                System.Data.DataRow row = retVal.NewRow();
                row.ItemArray = values;


                retVal.Rows.Add(row);
            }

            return retVal;
        }
    }

    /// <summary>
    /// One byte table entry: equal is the text for bCode and is used only when hasEqual is true.
    /// </summary>
    public class charDetail
    {
        public byte bCode;
        public bool hasEqual;
        public string equal;
    }
}
