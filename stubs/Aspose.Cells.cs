// Stand-in for the paid Aspose.Cells, not served: the members Form1 calls, reading the first worksheet through ExcelDataReader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExcelDataReader;

namespace Aspose.Cells
{
    public class Workbook
    {
        public Workbook(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                // Only the first worksheet is ever loaded here, unlike Aspose.Cells, whose
                // Worksheets holds every sheet of the workbook.
                Worksheets.Add(new Worksheet());
                while (reader.Read())
                {
                    Worksheets[0].Cells.Rows.Add(Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue).ToArray());
                }
            }
        }

        public List<Worksheet> Worksheets = new List<Worksheet>();
    }

    public class Worksheet
    {
        public Cells Cells = new Cells();
    }

    public class Cells
    {
        internal List<object[]> Rows = new List<object[]>();

        public int MaxDataRow => Rows.FindLastIndex(row => row.Any(value => value != null));

        public Cell this[int row, int column] => new Cell() { StringValue = Convert.ToString(Rows[row].ElementAtOrDefault(column)) };
    }

    public class Cell
    {
        public string StringValue;
    }
}
