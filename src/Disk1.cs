/*
 * Draws one labelled disk as a flat 3D cylinder inside a Frame whose content is a three-row Grid.
 * An ellipse in the top two rows forms the top face, a polygon below it forms the curved side
 * band, and a label in the bottom row shows the text. The constructor adds these three children in
 * a fixed order, and SetBorderColor depends on that order to recolour them later.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace HanoiTower3D
{
    public class Disk1 : Frame
    {
        Grid gr1 = new Grid();
        double h = 44;
        Brush brdColor = Brushes.PaleGoldenrod,
                borderColor = Brushes.Blue;
        Ellipse ell1 = new Ellipse();

        /// <summary>
        /// Finds the polygon and label by child index 1 and 2, so it needs the constructor's add
        /// order: ellipse, then polygon, then label.
        /// </summary>
        public void SetBorderColor(Brush b1)
        {
            borderColor = b1;
            ell1.Stroke = b1;
            ((Polygon)gr1.Children[1]).Stroke = b1;
            ((Label)gr1.Children[2]).Foreground = b1;
        }

        public Disk1(double width, string label, Brush brush1)
        {
            // y is the top ellipse's half-height; a width of 200 gives y = 44 and a total height
            // of 44·2 + 44 = 132.
            double y = width * 0.22;

            gr1.RowDefinitions.Add(new RowDefinition());
            gr1.RowDefinitions.Add(new RowDefinition());
            gr1.RowDefinitions.Add(new RowDefinition());

            gr1.RowDefinitions[0].Height = new GridLength(y);
            gr1.RowDefinitions[1].Height = new GridLength(y);
            gr1.RowDefinitions[2].Height = new GridLength(h);

            this.Content = gr1;
            this.Background = Brushes.Transparent;

            this.Width = width;
            this.Height = y * 2 + h;

            ell1.Fill = brdColor;
            ell1.Stroke = borderColor;
            gr1.Children.Add(ell1);
            // Spanning rows 0–1 makes the ellipse 2y tall, centred at y.
            Grid.SetRowSpan(ell1, 2);

            Polygon p1 = new Polygon();
            p1.Fill = brush1;
            p1.Stroke = borderColor;
            p1.BeginInit();
            p1.Points.Add(new Point(0, 0));
            int m = 100;
            // Traces the band's lower edge left to right: s = h at both rims (x = ±0.5) and h + y
            // at the centre (x = 0), which is the ellipse's lower half shifted down by h.
            for (int k = 0; k <= m; k++)
            {
                double br = k * width / m;
                double x = (br / width - 0.5);
                double s = h + y * Math.Sqrt(0.25 - x * x) * 2;
                p1.Points.Add(new Point(br, s));
            }

            p1.Points.Add(new Point(width, 0));
            // Returns right to left along the ellipse's lower half itself (s from 0 to y), which
            // closes the band against the top face.
            for (int k = m; k > 0; k--)
            {
                double br = k * width / m;
                double x = (br / width - 0.5);
                double s = y * Math.Sqrt(0.25 - x * x) * 2;
                p1.Points.Add(new Point(br, s));
            }

            p1.EndInit();

            gr1.Children.Add(p1);
            // Placing the polygon in row 1 offsets it by y, so local s = 0 meets the ellipse's rim
            // and s = h + y reaches the frame bottom at 2y + h.
            Grid.SetRow(p1, 1);
            Grid.SetRowSpan(p1, 2);

            Label lb1 = new Label();
            lb1.Content = label;
            lb1.Foreground = borderColor;
            lb1.FontSize = 22;
            lb1.HorizontalContentAlignment = HorizontalAlignment.Center;
            lb1.VerticalContentAlignment = VerticalAlignment.Top;
            gr1.Children.Add(lb1);
            Grid.SetRow(lb1, 2);
        }
    }
}
