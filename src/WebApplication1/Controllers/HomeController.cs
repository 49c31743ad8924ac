/*
 * Exports one or more charts to an Excel 2010 workbook through Syncfusion's ExcelExport, next to
 * three plain views. ExportChart turns each JSON chart model into ChartProperties with
 * ConvertChartObject and exports it with a fixed sample data list. The first export creates the
 * workbook, and later charts in the loop are passed that workbook through a field.
 */
using Syncfusion.EJ.Export;
using Syncfusion.JavaScript.DataVisualization.Models;
using Syncfusion.XlsIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace WebApplication1.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// Holds the workbook returned by the first export so that later charts are written into
        /// it.
        /// </summary>
        IWorkbook mainWork;

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult About()
        {
            ViewBag.Message = "Your application description page.";

            return View();
        }

        public ActionResult Contact()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }
        int count = 0;

        public void ExportChart(string Data, string[] ChartModel)
        {
            //MultipleExportType is used either ToSeparateWorkSheets or ToExistingWorkSheet.
            ExcelExport chartExport = new ExcelExport();
            int chartCount = ChartModel.Length;
            bool isSeparate = true;
            foreach (string chart in ChartModel)
            {
                ChartProperties chartModel = ConvertChartObject(chart);
                string filetype = chartModel.ExportSettings.Type.ToString().ToLower();
                string fileName = chartModel.ExportSettings.FileName;
                string orientation = chartModel.ExportSettings.Orientation.ToString();

                //Populate your data here
                var datasource = new List<ExportChartData>() { new ExportChartData("John", 10), new ExportChartData("Jake", 12), new ExportChartData("Peter", 18), new ExportChartData("James", 11), new ExportChartData("Mary", 9.7) };
                // count is an instance field, so it counts every chart processed by this
                // controller instance, not only those in the current call.
                count = count + 1;
                // Only the first chart (count 1) creates the workbook, asking for separate sheets
                // when more than one chart was sent.
                if (count > 1)
                    chartExport.Export(chartModel, datasource, "Export.xlsx", ExcelVersion.Excel2010, isSeparate, mainWork);
                else
                    mainWork = chartExport.Export(chartModel, datasource, "Export.xlsx", ExcelVersion.Excel2010, chartCount > 1);

                // With three charts, count 1 leaves isSeparate true for the second chart, and
                // count 2 equals 3 - 1, so the third chart gets false.
                isSeparate = count == (chartCount - 1) ? false : true;
            }
        }

        private ChartProperties ConvertChartObject(string ChartModel)
        {
            JavaScriptSerializer ser = new JavaScriptSerializer();
            var model = (IEnumerable)ser.Deserialize(ChartModel, typeof(IEnumerable));
            var chartProperty = new ChartProperties();
            // Each entry of the deserialized JSON object is read as a key/value pair.
            foreach (KeyValuePair<string, object> dictdata in model)
            {
                // The lookup ignores case, and keys with no matching public property are skipped.
                var property = chartProperty.GetType().GetProperty(dictdata.Key, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance);
                if (property != null)
                {
                    Type proptype = property.PropertyType;
                    // Re-serializing the value and deserializing it as the property's type turns
                    // nested dictionaries into typed objects.
                    var des_value = ser.Serialize(dictdata.Value);
                    var convertvalue = ser.Deserialize(des_value, proptype);
                    property.SetValue(chartProperty, convertvalue, null);
                }
            }
            return chartProperty;
        }
    }

    public class ExportChartData
    {
        public ExportChartData(string xval, double yvalue1)
        {
            Xvalue = xval;
            YValue1 = yvalue1;
        }
        public string Xvalue { get; set; }
        public double YValue1 { get; set; }
    }
}
