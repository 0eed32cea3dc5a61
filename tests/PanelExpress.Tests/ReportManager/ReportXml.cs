using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using ReportManager;
using Xunit;

namespace PanelExpress.Tests.ReportManager
{
    /// <summary>A report definition written to XML by Report.Write and read back by Report.Read.</summary>
    public class ReportXml
    {
        static XmlElement Write(Report report)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Report");
            report.Write(root, doc);
            doc.AppendChild(root);
            return root;
        }

        [Fact]
        public void WritesAndReadsBackTextsColumnsAndChart()
        {
            Report r = new Report();
            r.Attr.inputAttr.dataSource = (byte)DataType.Dataloggers;
            r.Attr.columnsAttr.Add(new ColumnAttr { name = Report.xAxis }, -1);
            r.Attr.columnsAttr.Add(new ColumnAttr { name = "Temp", dataType = 3, nDigit = 4, nFracDigit = 1, gain = 1.5f }, 0);
            r.Attr.columnsAttr.Add(new ColumnAttr { name = "Bar" }, 1);
            r.showTitle = r.Title.visible = true;
            r.Title.primary.caption = "Temperatures";
            r.Title.primary.color = Color.Red;
            r.Title.primary.font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
            r.Title.texts.Add(new TextStyle { ID = 1, caption = "Printed [Date]", dateFormat = 4, position = false });
            r.showFooter = r.Footer.visible = true;
            r.Footer.height = 25;
            r.Footer.primary.caption = "Page [Page#][Total#]";
            r.showTable = r.Table.showTable = true;
            r.Table.grids.dataGridStyle = 2;
            r.Table.columnsStyle.Add(new TableColumnStyle { headerText = "Temp", headerCaption = "Temperature", width = 120, headTextColor = Color.Blue });
            r.Table.columnsStyle.Add(new TableColumnStyle { headerText = "Bar", headerCaption = "Pressure", dataGridAlign = 2, headTextColor = Color.FromName("#123456") });
            r.showChart = r.Chart.visible = true;
            r.Chart.general.chartType = (int)ReportChart.ChartType.ctScatter;
            r.Chart.general.chartWidth = 500;
            r.Chart.general.titleText = "Trend";
            r.Chart.legend.location = "BottomCenter";
            r.Chart.yAxis.maxMark = 250;
            r.Chart.yAxis.advancedStyle.reverse = true;
            r.Chart.xDataSet.dataItem = "Date";
            r.Chart.yDataSets.Add(new ChartValue { seriesLabel = "T", dataItem = "Temp", pointMarkerVisibel = true });
            r.PageSetup.direction = 1;
            r.PageSetup.leftMargin = 1.5f;

            Report back = new Report();
            back.Read(Write(r));

            Assert.True(back.showTitle && back.showFooter && back.showTable && back.showChart);
            Assert.False(back.showHeader);
            Assert.Equal("Temperatures", back.Title.primary.caption);
            Assert.Equal(Color.Red, back.Title.primary.color);
            Assert.True(back.Title.primary.font.Bold);
            Assert.Equal(12f, back.Title.primary.font.Size);
            TextStyle extra = Assert.IsType<TextStyle>(Assert.Single(back.Title.texts));
            Assert.Equal("Printed [Date]", extra.caption);
            Assert.Equal(4, extra.dateFormat);
            Assert.False(extra.position);
            Assert.Equal("Page [Page#][Total#]", back.Footer.primary.caption);
            Assert.Equal(25, back.Footer.height);

            Assert.Equal(2, back.Table.columnsStyle.Count);
            TableColumnStyle temp = (TableColumnStyle)back.Table.columnsStyle[0];
            Assert.Equal(new object[] { "Temp", "Temperature", 120, Color.Blue, 0 }, new object[] { temp.headerText, temp.headerCaption, temp.width, temp.headTextColor, temp.ID });
            TableColumnStyle bar = (TableColumnStyle)back.Table.columnsStyle[1];
            // A colour that is no known one (the designer names it "#rrggbb") comes back with its value.
            Assert.Equal(new object[] { "Pressure", 2, 1, Color.FromArgb(0x12, 0x34, 0x56).ToArgb() }, new object[] { bar.headerCaption, bar.dataGridAlign, bar.ID, bar.headTextColor.ToArgb() });
            Assert.Equal(2, back.Table.grids.dataGridStyle);

            Assert.Equal((int)ReportChart.ChartType.ctScatter, back.Chart.general.chartType);
            Assert.Equal(500, back.Chart.general.chartWidth);
            Assert.Equal("Trend", back.Chart.general.titleText);
            Assert.Equal("BottomCenter", back.Chart.legend.location);
            Assert.Equal(250, back.Chart.yAxis.maxMark);
            Assert.True(back.Chart.yAxis.advancedStyle.reverse);
            Assert.False(back.Chart.yAxis.advancedStyle.margin);
            Assert.Equal("Date", back.Chart.xDataSet.dataItem);
            ChartValue series = Assert.IsType<ChartValue>(Assert.Single(back.Chart.yDataSets));
            Assert.Equal(new object[] { "T", "Temp", 0, true }, new object[] { series.seriesLabel, series.dataItem, series.ID, series.pointMarkerVisibel });

            Assert.Equal((byte)DataType.Dataloggers, back.Attr.inputAttr.dataSource);
            Assert.Equal(3, back.Attr.columnsAttr.Count);
            foreach (KeyValuePair<object, int> c in back.Attr.columnsAttr)
            {
                ColumnAttr col = (ColumnAttr)c.Key;
                if (col.name == "Temp")
                    Assert.Equal(new object[] { (byte)3, (byte)4, (byte)1, 1.5f, 0 }, new object[] { col.dataType, col.nDigit, col.nFracDigit, col.gain, c.Value });
            }
            Assert.Equal(new object[] { 1, 1.5f, 21f }, new object[] { back.PageSetup.direction, back.PageSetup.leftMargin, back.PageSetup.width });
        }

        [Fact]
        public void HiddenSectionIsLeftOutOnSaving()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Report><Title Visible='0'><TextItem TCaption='Old title'/></Title>"
                + "<Tail Visible='1'><TextItem TCaption='End'/></Tail></Report>");
            Report r = new Report();
            r.Read(doc.DocumentElement);
            Assert.False(r.showTitle);
            Assert.True(r.showTail);

            XmlElement saved = Write(r);
            Assert.Null(saved.SelectSingleNode("Title"));
            Assert.Equal("End", saved.SelectSingleNode("Tail/TextItem").Attributes["TCaption"].Value);
        }

        [Fact]
        public void FieldsWithoutIdAreNumberedInOrder()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Report><DataSet Name='Alarms'><Fields><Field Name='Time'/><Field Name='Text' ID='5'/><Field Name='State'/></Fields></DataSet></Report>");
            Report r = new Report();
            r.Read(doc.DocumentElement);
            Assert.Equal((byte)DataType.Alarms, r.Attr.inputAttr.dataSource);
            Assert.Equal(new[] { 0, 5, 1 }, new[] { r.Attr.columnsAttr["Time"], r.Attr.columnsAttr["Text"], r.Attr.columnsAttr["State"] });
        }

        [Fact]
        public void CaptionSplitsIntoTextAndPlaceholders()
        {
            Assert.Equal(new[] { "Page ", "[Page#]", " of ", "[TotalPages]" }, Report.ParseTextCaption("Page [Page#] of [TotalPages]"));
            Assert.Equal(new[] { "Plain [Page]" }, Report.ParseTextCaption("Plain [Page]"));
            Assert.Equal(new[] { "Date ", "[Date]" }, Report.ParseTextCaption("Date [Date]"));
        }
    }
}
