// Stand-in for Syncfusion's export libraries, which no registry serves: the members that
// HomeController uses, handing the workbook, its sheets and column charts on to EPPlus.
using OfficeOpenXml;
using OfficeOpenXml.Drawing.Chart;
using Syncfusion.JavaScript.DataVisualization.Models;
using Syncfusion.XlsIO;
using System.Collections.Generic;
using System.Drawing;
using System.Web;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// Only Excel2010 here; Syncfusion's ExcelVersion also has other formats such as Excel2007 and
    /// Excel2013.
    /// </summary>
    public enum ExcelVersion { Excel2010 }

    public interface IWorkbook { }

    class Workbook : IWorkbook
    {
        public ExcelPackage Package = new ExcelPackage();
    }
}

namespace Syncfusion.JavaScript.DataVisualization.Models
{
    public class ChartProperties
    {
        public ExportSettings ExportSettings { get; set; }
    }

    public class ExportSettings
    {
        public string Type { get; set; }
        public string FileName { get; set; }
        public string Orientation { get; set; }
    }
}

namespace Syncfusion.EJ.Export
{
    public class ExcelExport
    {
        public IWorkbook Export<T>(ChartProperties model, IEnumerable<T> data, string fileName, ExcelVersion version, bool isMultipleExport) =>
            Export(model, data, fileName, version, isMultipleExport, new Workbook());

        /// <summary>
        /// This stub ignores version and always writes EPPlus .xlsx output, whereas Syncfusion uses
        /// version to pick the file format.
        /// </summary>
        public IWorkbook Export<T>(ChartProperties model, IEnumerable<T> data, string fileName, ExcelVersion version, bool isMultipleExport, IWorkbook workbook)
        {
            var package = ((Workbook)workbook).Package;
            var sheet = package.Workbook.Worksheets.Add("Chart" + (package.Workbook.Worksheets.Count + 1));
            var range = sheet.Cells["A1"].LoadFromCollection(data, true);
            var chart = sheet.Drawings.AddChart("Chart", eChartType.ColumnClustered);
            chart.SetPosition(0, 0, range.End.Column + 1, 0);
            for (int column = 2; column <= range.End.Column; column++)
            {
                var series = chart.Series.Add(ExcelRange.GetAddress(2, column, range.End.Row, column), ExcelRange.GetAddress(2, 1, range.End.Row, 1));
                series.HeaderAddress = sheet.Cells[1, column];
                series.Fill.Color = Color.SteelBlue;
            }
            if (!isMultipleExport)
            {
                var response = HttpContext.Current.Response;
                response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                response.AddHeader("Content-Disposition", "attachment; filename=" + fileName);
                response.BinaryWrite(package.GetAsByteArray());
            }
            return workbook;
        }
    }
}
