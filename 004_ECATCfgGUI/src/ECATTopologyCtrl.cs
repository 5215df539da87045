/*
 * Draws the EtherCAT network of a master on a canvas as a tree of slave icons joined by gray
 * lines. The main network and each hot connect group get one horizontal row, stacked top to
 * bottom. GetSlaveHeight first measures how far a row's branches reach above and below it, so rows
 * do not overlap. DrawSlave then places the icons using the same rules. Zooming applies a render
 * transform and resizes the canvas to match.
 */
using ECATCfg;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace ECATCfgGUI
{
    /// <summary>
    /// Interaction logic for ECATTopologyCtrl.xaml
    /// </summary>
    public partial class ECATTopologyCtrl : UserControl
    {
        /// <summary>
        /// CELLSIZE is the step between neighbouring slaves and the height of one row; ICOSIZE is
        /// the icon edge; LINEOFS keeps connector lines clear of the icons.
        /// </summary>
        private const double CELLSIZE = 32.0;
        private const double ICOSIZE = 16.0;
        private const double LINEOFS = 2.0;

        /// <summary>
        /// Space a slave's subtree needs above (heightUp) and below (heightDown) its own row;
        /// TotalHeight adds the CELLSIZE of that row itself.
        /// </summary>
        private struct HeightUpDown
        {
            public double heightUp;
            public double heightDown;
            public double TotalHeight { get { return CELLSIZE + heightUp + heightDown; } }
        }

        private readonly SolidColorBrush m_blackBrush = new SolidColorBrush(Colors.Black);
        private readonly SolidColorBrush m_grayBrush = new SolidColorBrush(Colors.LightGray);

        private ECATNetworkGraph m_networkGraph;

        private string m_pathSep;

        private double m_scaleFactor;

        public ECATTopologyCtrl()
        {
            this.InitializeComponent();

            m_pathSep = "" + System.IO.Path.DirectorySeparatorChar;
            m_scaleFactor = 1;
        }

        public void Draw(ECATMaster master)
        {
            canvas1.Children.Clear();

            ECATSlave slave = master.SlavesList.GetFirstEnabledSlave();
            if (null == slave)
                return;

            // The graph must exist before GetSlaveHeight and DrawSlave run, since both walk the
            // port connections through it.
            m_networkGraph = new ECATNetworkGraph(master);

            double y = 0;

            // Each row is shifted down by the height its upward branches need, so they fit below
            // the previous row.
            HeightUpDown hi = GetSlaveHeight(slave);
            y += hi.heightUp;

            AddIcon("../img/EtherCAT_subnet.bmp", 0, y, "Main network");
            // Short horizontal connector from the network icon to the first slave, which sits at x
            // = CELLSIZE.
            DrawAngleLine(17, y+8, 31, y+8);

            DrawSlave(slave, CELLSIZE, y);
            y += CELLSIZE + hi.heightDown;

            foreach (ECATHotConnectGroup group in master.HotConnectGroups)
            {
                slave = group.GetFirstEnabledSlave();
                if(slave != null)
                {
                    hi = GetSlaveHeight(slave);
                    y += hi.heightUp;

                    AddIcon("../img/EtherCAT_hotConnect.bmp", 0, y, group.Name);
                    DrawAngleLine(17, y + 8, 31, y + 8);

                    DrawSlave(slave, CELLSIZE, y);
                    y += CELLSIZE + hi.heightDown;
                }
            }

            UpdateCanvas();
        }

        private void AddIcon(string path, double x, double y, string tooltip)
        {
            Image img = new Image();
            // The relative path resolves against the src folder of the application resources, so
            // "../img/..." points at the img folder beside it.
            img.Source = new BitmapImage(new Uri(new Uri("pack://application:,,,/ECATCfgGUI;component/src/"), path));
            RenderOptions.SetBitmapScalingMode(img, BitmapScalingMode.NearestNeighbor);
            img.ToolTip = tooltip;

            Canvas.SetLeft(img, x);
            Canvas.SetTop(img, y);

            canvas1.Children.Add(img);
        }

        private void UpdateCanvas()
        {
            TransformGroup transform = new TransformGroup();

            // A factor of 1 or 0 leaves the transform group empty, so the canvas is drawn
            // unscaled.
            if (m_scaleFactor != 0 && m_scaleFactor != 1)
                transform.Children.Add(new ScaleTransform(m_scaleFactor, m_scaleFactor));

            canvas1.RenderTransform = transform;

            // Resizing runs after the transform is set so that the canvas size reflects the
            // current scale factor.
            AutoSizeCanvas(canvas1);
        }

        // returns null if the file can't be loaded
        private Image LoadIcon(string iconPath)
        {
            try
            {
                using (System.Drawing.Bitmap bmp = (System.Drawing.Bitmap)System.Drawing.Bitmap.FromFile(iconPath, true))
                {
                    // Magenta pixels in the device icon become transparent.
                    bmp.MakeTransparent(System.Drawing.Color.Magenta);
                    BitmapSource source = Utils.ToBitmapSource(bmp);

                    Image img = new Image { Source = source };
                    RenderOptions.SetBitmapScalingMode(img, BitmapScalingMode.NearestNeighbor);
                    return img;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Aligned points get one straight line; otherwise an L shape is drawn, first vertical at
        /// x1, then horizontal at y2.
        /// </summary>
        private void DrawAngleLine(double x1, double y1, double x2, double y2)
        {
            if (x1 == x2 || y1 == y2)
            {
                var line = new Line { X1 = x1, Y1 = y1, X2 = x2, Y2 = y2, Stroke = m_grayBrush };
                canvas1.Children.Add(line);
            }
            else
            {
                var line = new Line { X1 = x1, Y1 = y1, X2 = x1, Y2 = y2, Stroke = m_grayBrush };
                canvas1.Children.Add(line);
                line = new Line { X1 = x1, Y1 = y2, X2 = x2, Y2 = y2, Stroke = m_grayBrush };
                canvas1.Children.Add(line);
            }
        }

        /// <summary>
        /// Follows the same port order as DrawSlave. A port B neighbour continues the same row, so
        /// its up and down needs pass through unchanged. A port D subtree is stacked above and adds
        /// its full TotalHeight to heightUp. A port C subtree is stacked below and adds it to
        /// heightDown.
        /// </summary>
        private HeightUpDown GetSlaveHeight(ECATSlave slave)
        {
            HeightUpDown ret = new HeightUpDown();

            ECATDeviceTemplate template = slave.Template;

            ECATPort portB = template.GetPort(ECATPortNum.B);
            if (portB != null && portB.PortType != ECATPortType.Unused)
            {
                var slave2 = m_networkGraph.GetConnectedSlave(slave, portB);
                if (slave2 != null)
                {
                    HeightUpDown hi = GetSlaveHeight(slave2);
                    ret.heightUp += hi.heightUp;
                    ret.heightDown += hi.heightDown;
                }
            }

            ECATPort portD = template.GetPort(ECATPortNum.D);
            if (portD != null && portD.PortType != ECATPortType.Unused)
            {
                var slave2 = m_networkGraph.GetConnectedSlave(slave, portD);
                if (slave2 != null)
                {
                    HeightUpDown hi = GetSlaveHeight(slave2);
                    ret.heightUp += hi.TotalHeight;
                }
            }

            ECATPort portC = template.GetPort(ECATPortNum.C);
            if (portC != null && portC.PortType != ECATPortType.Unused)
            {
                var slave2 = m_networkGraph.GetConnectedSlave(slave, portC);
                if (slave2 != null)
                {
                    HeightUpDown hi = GetSlaveHeight(slave2);
                    ret.heightDown += hi.TotalHeight;
                }
            }

            return ret;
        }

        /// <summary>
        /// Draws the subtree rooted at this slave with its icon at (x, y) and returns the space it
        /// used, matching GetSlaveHeight. Port B is handled before D and C because the D and C
        /// offsets depend on the heights already gathered from the B chain.
        /// </summary>
        private HeightUpDown DrawSlave(ECATSlave slave, double x, double y)
        {
            HeightUpDown ret = new HeightUpDown();

            ECATDeviceTemplate template = slave.Template;

            ECATPort port1 = template.GetPort(ECATPortNum.B);
            if (port1 != null && port1.PortType != ECATPortType.Unused)
            {
                var slave2 = m_networkGraph.GetConnectedSlave(slave, port1);
                if (slave2 != null)
                {
                    // A K_EBus neighbour sits directly against this icon (ICOSIZE apart) with no
                    // connector; other port types leave a CELLSIZE step joined by a line.
                    double x2 = x + (port1.PortType == ECATPortType.K_EBus ? ICOSIZE : CELLSIZE);
                    double y2 = y;

                    HeightUpDown hi = DrawSlave(slave2, x2, y2);
                    ret.heightUp += hi.heightUp;
                    ret.heightDown += hi.heightDown;

                    if (port1.PortType != ECATPortType.K_EBus)
                        DrawAngleLine(x + ICOSIZE + LINEOFS, y+8, x2- LINEOFS, y2+8);
                }
            }

            ECATPort port4 = template.GetPort(ECATPortNum.D);
            if (port4 != null && port4.PortType != ECATPortType.Unused)
            {
                var slaveToRight = m_networkGraph.GetConnectedSlave(slave, port4);
                if (slaveToRight != null)
                {
                    HeightUpDown hi = GetSlaveHeight(slaveToRight);

                    double x2 = x + ICOSIZE;
                    // The branch is placed above everything already reserved above this row. For a
                    // D child with no branches of its own, hi is {0, 0}, so y2 = y - 32 and
                    // heightUp grows by 32.
                    double y2 = y - ret.heightUp - CELLSIZE - hi.heightDown;

                    hi = DrawSlave(slaveToRight, x2, y2);
                    ret.heightUp += hi.TotalHeight;

                    // The line runs from just above the icon's centre up to the middle of the
                    // branch child's left edge.
                    DrawAngleLine(x+8, y - LINEOFS, x2 - LINEOFS, y2 + 8);
                }
            }

            ECATPort port3 = template.GetPort(ECATPortNum.C);
            if (port3 != null && port3.PortType != ECATPortType.Unused)
            {
                var slaveToDown = m_networkGraph.GetConnectedSlave(slave, port3);
                if (slaveToDown != null)
                {

                    HeightUpDown hi = GetSlaveHeight(slaveToDown);

                    double x2 = x + ICOSIZE;
                    // Mirrors the upward case below the row, past the space already reserved
                    // beneath it and the child's own upward reach.
                    double y2 = y + ret.heightDown + CELLSIZE + hi.heightUp;

                    hi = DrawSlave(slaveToDown, x2, y2);
                    ret.heightDown += hi.TotalHeight;

                    DrawAngleLine(x+8, y + ICOSIZE + LINEOFS, x2 - LINEOFS, y2+8);
                }
            }


            // The device icon file is looked up in the folder of the slave's template file; the
            // separator is added only when the folder path lacks one.
            string templatePath = Directory.GetParent(slave.Template.FullFileName).FullName;
            if (!templatePath.EndsWith(m_pathSep))
                templatePath += m_pathSep;

            FrameworkElement slaveElem = LoadIcon(templatePath + slave.Template.IconFileName);
            if (slaveElem == null)
            {
                // When the icon cannot be loaded, a gray square of icon size stands in so the
                // slave still shows up and keeps its tooltip.
                slaveElem = new Rectangle { Width = ICOSIZE, Height = ICOSIZE, Stroke = m_blackBrush, Fill = m_grayBrush };
            }
            slaveElem.ToolTip = string.Format("{0}\n{1}\n\n"
                +"Auto incr address: {2:X4}\nPhysical address: {3}\n\nPrevious port: {4}\nOutput port: {5}", 
                slave.Name, slave.Template.Description, 
                slave.AutoIncrAddr, slave.PhysAddr, slave.PreviousPortString, slave.Template.OutPortString);

            Canvas.SetLeft(slaveElem, x);
            Canvas.SetTop(slaveElem, y);

            canvas1.Children.Add(slaveElem);

            return ret;
        }

        /// <summary>
        /// Lines have no Canvas Left or Top set, which reads as NaN and fails both comparisons, so
        /// only icons set the size. The result is multiplied by the scale because a render
        /// transform does not change layout size.
        /// </summary>
        private void AutoSizeCanvas(Canvas canv)
        {
            double maxX = 0, maxY = 0;
            foreach (UIElement child in canv.Children)
            {
                double x = Canvas.GetLeft(child) + ICOSIZE;
                if (x > maxX)
                    maxX = x;

                double y = Canvas.GetTop(child) + ICOSIZE;
                if (y > maxY)
                    maxY = y;
            }
            canv.Width = maxX * m_scaleFactor;
            canv.Height = maxY * m_scaleFactor;
        }

        /// <summary>
        /// Repeated zooming compounds: from 1, ZoomIn gives 2 and a further ZoomOut brings it back
        /// to 1.
        /// </summary>
        public void ZoomIn(double zoomFactor = 2)
        {
            SetScaleFactor(m_scaleFactor * zoomFactor);
        }

        public void ZoomOut(double zoomFactor = 2)
        {
            SetScaleFactor(m_scaleFactor / zoomFactor);
        }

        public void SetScaleFactor(double factor)
        {
            m_scaleFactor = factor;
            UpdateCanvas();
        }


    }
}
