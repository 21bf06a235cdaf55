/*
 * Collects a workbook path, company code, pack description and language in a small Windows Forms
 * window. On Load it reads units from the workbook and passes them, with those fields, to
 * UnitLoader.LoadUnitOfMeasurementPack. The log box then shows what the loader wrote, or the
 * message of any exception.
 */
using AlneDex.Entities.Community.SupportData;

using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Aspose.Cells;
using Fenlalio.CommonLibrary.Collections;

namespace AlneDex.Database.Marketplace.Migration.Units.Loading
{
    public class Form1 : Form
    {
        private readonly TextBox workbookPath = new TextBox();
        private readonly TextBox companyCode = new TextBox();
        private readonly TextBox packDescription = new TextBox();
        private readonly TextBox packLanguage = new TextBox() { Text = "en" };
        private readonly TextBox log = new TextBox() { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

        public Form1()
        {
            Text = "Unit Loader";
            ClientSize = new Size(480, 400);
            // Added first so that, being docked last, the Fill box takes only the space left under
            // the button and the fields.
            Controls.Add(log);
            Button loadButton = new Button() { Text = "Load", Dock = DockStyle.Top };
            loadButton.Click += LoadButton_Click;
            Controls.Add(loadButton);
            // Docked controls stack from the last one added.
            AddField("Language", packLanguage);
            AddField("Pack description", packDescription);
            AddField("Company code", companyCode);
            // With this order the window reads from the top: Workbook, Company code, Pack
            // description, Language, then the Load button above the log.
            AddField("Workbook", workbookPath);
        }

        private void AddField(string caption, TextBox textBox)
        {
            textBox.Dock = DockStyle.Top;
            Controls.Add(textBox);
            // Added after its box, so the label docks above it.
            Controls.Add(new Label() { Text = caption, Dock = DockStyle.Top });
        }

        private void LoadButton_Click(object sender, EventArgs e)
        {
            StringWriter tw = new StringWriter();
            try
            {
                // ReadUnits runs before the loader is called, so a missing or unreadable workbook
                // lands in the catch and the loader is never called.
                UnitLoader.LoadUnitOfMeasurementPack(packDescription.Text, packLanguage.Text, companyCode.Text, ReadUnits(workbookPath.Text), tw);
            }
            catch (Exception ex)
            {
                tw.WriteLine(ex.Message);
            }
            // Replaced rather than appended, so only the latest click's output shows.
            log.Text = tw.ToString();
        }

        /// <summary>
        /// Read units from the first worksheet: headers in row 1, then a symbol in column A and a description in column B.
        /// </summary>
        internal static CustomList<UnitOfMeasurement> ReadUnits(string path)
        {
            Cells cells = new Workbook(path).Worksheets[0].Cells;
            CustomList<UnitOfMeasurement> units = new CustomList<UnitOfMeasurement>();
            // Starts at 1 to skip the header row, and the bound is inclusive because MaxDataRow is
            // the last index holding data; a sheet with only headers gives no units.
            for (int row = 1; row <= cells.MaxDataRow; row++)
            {
                // Blank rows inside the range are not skipped and still yield a unit.
                units.Add(new UnitOfMeasurement() { Symbol = cells[row, 0].StringValue, Description = cells[row, 1].StringValue });
            }
            return units;
        }
    }
}
