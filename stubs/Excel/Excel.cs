// Stand-in for Microsoft Excel and its interop assembly Microsoft.Office.Interop.Excel, with only the members
// that ExcelX.ExcelLib.ExcelAgent calls. A plain in-memory workbook: Open reads no file, a sheet is made when
// its name is first asked for, Save/SaveAs write each sheet's cells as tab-separated lines (sheet name first),
// PrintOut, PrintPreview and Close only record that they were asked for: there is no printer or screen for Excel here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public bool Visible { get; set; }
        public Workbooks Workbooks = new Workbooks();

        /// <summary>
        /// Quit has an empty body here, while Excel's Quit ends the Excel instance.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Open(string Filename)
        {
            return new Workbook();
        }
    }

    public class Workbook
    {
        public Sheets Worksheets = new Sheets();
        public string FullName;
        public bool Closed;

        public object ActiveSheet
        {
            get { return Worksheets.Active; }
        }

        public void SaveAs(object Filename)
        {
            FullName = Filename.ToString().Replace('\\', Path.DirectorySeparatorChar);
            Save();
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FullName)));
            File.WriteAllLines(FullName, Worksheets.List.SelectMany(sheet => sheet.Lines()));
        }

        public void Close(object SaveChanges)
        {
            Closed = true;
        }
    }

    public class Sheets
    {
        internal List<Worksheet> List = new List<Worksheet>();
        internal Worksheet Active;

        /// <summary>
        /// Only a string index works here, since a number fails the cast; Excel also takes a
        /// 1-based position and throws for an unknown name instead of adding a sheet.
        /// </summary>
        public object this[object Index]
        {
            get
            {
                Worksheet sheet = List.FirstOrDefault(s => s.Name == (string)Index);
                if (sheet == null)
                    List.Add(sheet = new Worksheet { Name = (string)Index, Sheets = this });
                return sheet;
            }
        }
    }

    public class Worksheet
    {
        internal Sheets Sheets;
        internal Dictionary<Tuple<int, int>, object> Values = new Dictionary<Tuple<int, int>, object>();
        public string Name;
        public PageSetup PageSetup = new PageSetup();
        public bool Printed, Previewed;

        public Range Cells
        {
            get { return new Range(this, 1, 1, 1, 1); }
        }

        public Range get_Range(object Cell1, object Cell2)
        {
            Range first = (Range)Cell1, last = (Range)Cell2;
            return new Range(this, first.Row1, first.Col1, last.Row2, last.Col2);
        }

        public void Copy(object Before, object After)
        {
            Worksheet copy = new Worksheet { Name = Name + " (2)", Sheets = Sheets, Values = new Dictionary<Tuple<int, int>, object>(Values) };
            Sheets.List.Insert(Sheets.List.IndexOf((Worksheet)After) + 1, copy);
            Sheets.Active = copy;
        }

        public void PrintOut()
        {
            Printed = true;
        }

        public void PrintPreview()
        {
            Previewed = true;
        }

        internal IEnumerable<string> Lines()
        {
            int rows = Values.Keys.Select(key => key.Item1).DefaultIfEmpty().Max();
            int cols = Values.Keys.Select(key => key.Item2).DefaultIfEmpty().Max();
            for (int row = 1; row <= rows; row++)
                yield return Name + "\t" + string.Join("\t", Enumerable.Range(1, cols).Select(col => new Range(this, row, col, row, col).Value2));
        }
    }

    public class Range
    {
        private Worksheet sheet;
        internal int Row1, Col1, Row2, Col2;
        public object NumberFormat, Hidden;

        internal Range(Worksheet sheet, int row1, int col1, int row2, int col2)
        {
            this.sheet = sheet;
            Row1 = row1;
            Col1 = col1;
            Row2 = row2;
            Col2 = col2;
        }

        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(sheet, (int)RowIndex, (int)ColumnIndex, (int)RowIndex, (int)ColumnIndex); }
        }

        /// <summary>
        /// This returns the same range and Hidden is a plain field, so nothing is hidden; in Excel,
        /// EntireRow spans whole rows and setting Hidden hides them.
        /// </summary>
        public Range EntireRow
        {
            get { return this; }
        }

        public object Value2
        {
            get
            {
                object value;
                sheet.Values.TryGetValue(Tuple.Create(Row1, Col1), out value);
                return value;
            }
            set { sheet.Values[Tuple.Create(Row1, Col1)] = value; }
        }
    }

    public class PageSetup
    {
        public string CenterHeader, CenterFooter;
    }
}
