// Stand-in for the paid Aspose.Cells, not served: the members Form1 calls, reading through ExcelDataReader.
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
                do
                {
                    Worksheet worksheet = new Worksheet();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        for (int column = 0; column < row.Length; column++)
                        {
                            row[column] = reader.GetValue(column);
                        }
                        worksheet.Cells.Rows.Add(row);
                    }
                    Worksheets.Add(worksheet);
                }
                while (reader.NextResult());
            }
        }

        public List<Worksheet> Worksheets { get; } = new List<Worksheet>();
    }

    public class Worksheet
    {
        public Cells Cells { get; } = new Cells();
    }

    public class Cells
    {
        internal List<object[]> Rows = new List<object[]>();

        public int MaxDataRow => Rows.FindLastIndex(row => row.Any(value => value != null));

        public Cell this[int row, int column] => new Cell() { StringValue = Convert.ToString(Rows[row].ElementAtOrDefault(column)) };
    }

    public class Cell
    {
        public string StringValue { get; set; }
    }
}
