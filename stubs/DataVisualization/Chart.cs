// Stand-in for System.Web.DataVisualization's Chart control (not in Mono, not served by any registry): the members the
// sales pages call. The chart renders as an <img> whose PNG (drawn with System.Drawing) shows the first area's series
// as columns, lines or pie slices, with the title and the axis values.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
    /// <summary>The chart types the pages offer.</summary>
    public enum SeriesChartType { Column, Bar, Line, Spline, Area, Point, Pie, Doughnut, Pyramid, Funnel }

    /// <summary>Hatch styles of the chart's background.</summary>
    public enum ChartHatchStyle { None, BackwardDiagonal, Cross, DiagonalCross, ForwardDiagonal, Horizontal, Vertical }

    /// <summary>Gradients of the chart's background.</summary>
    public enum GradientStyle { None, LeftRight, TopBottom, Center, DiagonalLeft, DiagonalRight, HorizontalCenter, VerticalCenter }

    /// <summary>Arrows at the ends of the axes.</summary>
    public enum AxisArrowStyle { None, Triangle, SharpTriangle, Lines }

    /// <summary>What a legend column shows.</summary>
    public enum LegendCellColumnType { Text, SeriesSymbol }

    /// <summary>A chart title.</summary>
    public class Title
    {
        public string Name { get; set; }
        public string Text { get; set; }
    }

    /// <summary>A point of a series.</summary>
    public class DataPoint
    {
        public double XValue { get; set; }
        public double YValue { get; set; }
        public string Url { get; set; }
    }

    /// <summary>The points of a series.</summary>
    public class DataPointCollection : Collection<DataPoint>
    {
        /// <summary>Adds a point at x with the value y.</summary>
        public int AddXY(object x, object y)
        {
            Add(new DataPoint { XValue = Convert.ToDouble(x), YValue = Convert.ToDouble(y) });
            return Count - 1;
        }
    }

    /// <summary>A series of points.</summary>
    public class Series
    {
        public Series()
        {
            Points = new DataPointCollection();
            ChartType = SeriesChartType.Column;
            Color = Color.SteelBlue;
        }

        public string Name { get; set; }
        public SeriesChartType ChartType { get; set; }
        public Color Color { get; set; }
        public string Label { get; set; }
        public string ToolTip { get; set; }
        public string LegendToolTip { get; set; }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public DataPointCollection Points { get; private set; }
    }

    /// <summary>An axis of a chart area.</summary>
    public class Axis
    {
        public Axis()
        {
            LineColor = Color.Black;
            Crossing = double.NaN;
        }

        public Color LineColor { get; set; }
        public double Interval { get; set; }
        public double Crossing { get; set; }
        public AxisArrowStyle ArrowStyle { get; set; }
    }

    /// <summary>The 3D look of a chart area.</summary>
    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
        public int Rotation { get; set; }
        public int Inclination { get; set; }
    }

    /// <summary>The area the series are drawn in.</summary>
    public class ChartArea
    {
        public ChartArea()
        {
            AxisX = new Axis();
            AxisY = new Axis();
            Area3DStyle = new ChartArea3DStyle();
        }

        public string Name { get; set; }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public ChartArea3DStyle Area3DStyle { get; private set; }
    }

    /// <summary>A column of the legend.</summary>
    public class LegendCellColumn
    {
        public string Name { get; set; }
        public string HeaderText { get; set; }
        public string Text { get; set; }
        public LegendCellColumnType ColumnType { get; set; }
    }

    /// <summary>The chart's legend.</summary>
    public class Legend
    {
        public Legend()
        {
            CellColumns = new Collection<LegendCellColumn>();
        }

        public string Name { get; set; }
        public Collection<LegendCellColumn> CellColumns { get; private set; }
    }

    /// <summary>Items found by index or by name.</summary>
    public class NamedCollection<T> : Collection<T> where T : class
    {
        private readonly Func<T, string> m_Name;

        internal NamedCollection(Func<T, string> name)
        {
            m_Name = name;
        }

        public T this[string name]
        {
            get { return this.FirstOrDefault(item => m_Name(item) == name); }
        }
    }

    /// <summary>A chart drawn on the server and sent as a PNG image.</summary>
    [ParseChildren(true), PersistChildren(false)]
    public class Chart : WebControl
    {
        public Chart()
        {
            Series = new NamedCollection<Series>(s => s.Name);
            ChartAreas = new NamedCollection<ChartArea>(a => a.Name);
            Titles = new NamedCollection<Title>(t => t.Name);
            Legends = new NamedCollection<Legend>(l => l.Name);
            Width = Unit.Pixel(600);
            Height = Unit.Pixel(350);
            BackColor = Color.White;
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public NamedCollection<Series> Series { get; private set; }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public NamedCollection<ChartArea> ChartAreas { get; private set; }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public NamedCollection<Title> Titles { get; private set; }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public NamedCollection<Legend> Legends { get; private set; }
        /// <summary>
        /// This stub keeps these two styles without drawing them, and does the same with the
        /// legends, the 3D style, the axis interval, crossing and arrows, and the tool tips and
        /// point URLs. The library uses all of them.
        /// </summary>
        public ChartHatchStyle BackHatchStyle { get; set; }
        public GradientStyle BackGradientStyle { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            // The PNG is written inline as a data URI, whereas the library points the image at a
            // separately served file or handler.
            writer.AddAttribute(HtmlTextWriterAttribute.Src, "data:image/png;base64," + Convert.ToBase64String(Draw()));
            writer.AddAttribute(HtmlTextWriterAttribute.Alt, Titles.Count > 0 ? Titles[0].Text : string.Empty);
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
        }

        /// <summary>Draws the title, the axes and the first series.</summary>
        public byte[] Draw()
        {
            int width = (int)Width.Value, height = (int)Height.Value;
            using (var bitmap = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 9))
            {
                g.Clear(BackColor.IsEmpty ? Color.White : BackColor);
                if (Titles.Count > 0 && !string.IsNullOrEmpty(Titles[0].Text))
                {
                    g.DrawString(Titles[0].Text, font, Brushes.Black, 10, 5);
                }
                // Only the first series and the first chart area are drawn, while the library
                // draws every series of every area.
                Series series = Series.Count > 0 ? Series[0] : new Series();
                ChartArea area = ChartAreas.Count > 0 ? ChartAreas[0] : new ChartArea();
                var plot = new Rectangle(50, 30, width - 70, height - 60);
                double max = series.Points.Count == 0 ? 1 : Math.Max(1, series.Points.Max(p => p.YValue));
                using (var brush = new SolidBrush(series.Color.IsEmpty ? Color.SteelBlue : series.Color))
                using (var axisPen = new Pen(area.AxisX.LineColor.IsEmpty ? Color.Black : area.AxisX.LineColor))
                {
                    // A doughnut comes out as a full pie. Bar, Area, Pyramid and Funnel fall
                    // through to vertical columns, unlike the library's own shapes for them.
                    if (series.ChartType == SeriesChartType.Pie || series.ChartType == SeriesChartType.Doughnut)
                    {
                        DrawPie(g, series, plot, font);
                    }
                    else
                    {
                        g.DrawLine(axisPen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
                        g.DrawLine(axisPen, plot.Left, plot.Top, plot.Left, plot.Bottom);
                        g.DrawString(max.ToString("N0"), font, Brushes.Black, 2, plot.Top);
                        float step = series.Points.Count == 0 ? 0 : (float)plot.Width / series.Points.Count;
                        PointF? last = null;
                        for (int i = 0; i < series.Points.Count; i++)
                        {
                            DataPoint point = series.Points[i];
                            float h = (float)(point.YValue / max * plot.Height);
                            float x = plot.Left + i * step;
                            // Spline is drawn as straight segments here, not as the curve the
                            // library draws.
                            if (series.ChartType == SeriesChartType.Line || series.ChartType == SeriesChartType.Spline || series.ChartType == SeriesChartType.Point)
                            {
                                var p = new PointF(x + step / 2, plot.Bottom - h);
                                if (last.HasValue && series.ChartType != SeriesChartType.Point)
                                {
                                    g.DrawLine(new Pen(brush, 2), last.Value, p);
                                }
                                g.FillEllipse(brush, p.X - 3, p.Y - 3, 6, 6);
                                last = p;
                            }
                            else
                            {
                                g.FillRectangle(brush, x + step * 0.15f, plot.Bottom - h, step * 0.7f, h);
                            }
                            g.DrawString(point.XValue.ToString(), font, Brushes.Black, x + step / 2 - 6, plot.Bottom + 3);
                            // Any non-empty Label prints the value as a whole number, whereas the
                            // library expands keywords such as #VALY inside the label text.
                            if (!string.IsNullOrEmpty(series.Label) && point.YValue != 0)
                            {
                                g.DrawString(point.YValue.ToString("N0"), font, Brushes.Black, x, plot.Bottom - h - 14);
                            }
                        }
                    }
                }
                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, ImageFormat.Png);
                    return stream.ToArray();
                }
            }
        }

        private static void DrawPie(Graphics g, Series series, Rectangle plot, Font font)
        {
            double total = series.Points.Sum(p => p.YValue);
            if (total <= 0)
            {
                return;
            }
            int size = Math.Min(plot.Width, plot.Height);
            var box = new Rectangle(plot.Left, plot.Top, size, size);
            float start = 0;
            Color[] colors = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple, Color.Chocolate };
            for (int i = 0; i < series.Points.Count; i++)
            {
                float sweep = (float)(series.Points[i].YValue / total * 360);
                using (var brush = new SolidBrush(colors[i % colors.Length]))
                {
                    g.FillPie(brush, box, start, sweep);
                }
                start += sweep;
            }
        }
    }
}
