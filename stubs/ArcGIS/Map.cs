// Stand-in for ArcGIS's Silverlight map: the map, its layers and graphics, and the toolkit's elements on it.
// It draws nothing and fetches nothing; it holds what the code and XAML set and raises the map's events.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using ESRI.ArcGIS.Client.Geometry;
using ESRI.ArcGIS.Client.Symbols;

[assembly: XmlnsDefinition("http://schemas.esri.com/arcgis/client/2009", "ESRI.ArcGIS.Client")]
[assembly: XmlnsDefinition("http://schemas.esri.com/arcgis/client/2009", "ESRI.ArcGIS.Client.Symbols")]
[assembly: XmlnsDefinition("http://schemas.esri.com/arcgis/client/2009", "ESRI.ArcGIS.Client.Toolkit")]

namespace ESRI.ArcGIS.Client
{
    [ContentProperty("Layers")]
    public class Map : FrameworkElement
    {
        public Map()
        {
            // A layer here has nothing to fetch, so the map's load completes at once, after the handler that
            // added it.
            Layers.CollectionChanged += delegate
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => Progress?.Invoke(this, new ProgressEventArgs { Progress = 100 }));
            };
        }

        public LayerCollection Layers { get; } = new LayerCollection();

        public Envelope Extent { get; set; }

        public bool WrapAround { get; set; }

        public bool WrapAroundIsActive
        {
            get { return WrapAround; }
        }

        public event EventHandler<MouseEventArgs> MouseClick;

        public event EventHandler<ProgressEventArgs> Progress;

        // The map's Width and Height show its Extent.
        public MapPoint ScreenToMap(Point screenPoint)
        {
            return new MapPoint(Extent.XMin + screenPoint.X * (Extent.XMax - Extent.XMin) / Width,
                Extent.YMax - screenPoint.Y * (Extent.YMax - Extent.YMin) / Height);
        }

        // A click at a map point, as the launcher gives it: a graphic standing there takes it, else the map.
        internal void Click(double x, double y)
        {
            MapPoint point = new MapPoint(x, y);
            if (!Layers.OfType<GraphicsLayer>().Any(layer => layer.Click(point)))
            {
                MouseClick?.Invoke(this, new MouseEventArgs { MapPoint = point });
            }
        }

        public class MouseEventArgs : EventArgs
        {
            public MapPoint MapPoint { get; internal set; }
        }
    }

    public class ProgressEventArgs : EventArgs
    {
        public int Progress { get; internal set; }
    }

    public class LayerCollection : ObservableCollection<Layer>
    {
        // The layer with this ID, or null.
        public Layer this[string id]
        {
            get { return this.FirstOrDefault(layer => layer.ID == id); }
        }
    }

    public class Layer
    {
        public string ID { get; set; }

        public double Opacity { get; set; } = 1;
    }

    public class GraphicsLayer : Layer
    {
        public List<Graphic> Graphics { get; } = new List<Graphic>();

        public event EventHandler<GraphicMouseButtonEventArgs> MouseLeftButtonDown;

        // Returns whether a graphic stands at the point; the click goes to the first that does.
        internal bool Click(MapPoint point)
        {
            Graphic graphic = Graphics.FirstOrDefault(g => g.Geometry is MapPoint p && p.X == point.X && p.Y == point.Y);
            if (graphic != null)
            {
                MouseLeftButtonDown?.Invoke(this, new GraphicMouseButtonEventArgs { Graphic = graphic });
            }
            return graphic != null;
        }
    }

    public class GraphicMouseButtonEventArgs : EventArgs
    {
        public Graphic Graphic { get; internal set; }
    }

    public class Graphic
    {
        public Geometry.Geometry Geometry { get; set; }

        public Symbol Symbol { get; set; }

        public Dictionary<string, object> Attributes { get; } = new Dictionary<string, object>();
    }

    public class ElementLayer : Layer
    {
        private static readonly Dictionary<UIElement, Envelope> envelopes = new Dictionary<UIElement, Envelope>();

        public List<UIElement> Children { get; } = new List<UIElement>();

        // Where the element stands on the map.
        public static void SetEnvelope(UIElement element, Envelope envelope)
        {
            envelopes[element] = envelope;
        }
    }
}

namespace ESRI.ArcGIS.Client.Toolkit
{
    public class InfoWindow : FrameworkElement
    {
        public MapPoint Anchor { get; set; }

        public bool IsOpen { get; set; }

        public Map Map { get; set; }

        public DataTemplate ContentTemplate { get; set; }

        public object Content { get; set; }
    }

    public class ScaleLine : FrameworkElement
    {
        public Map Map { get; set; }
    }

    public class Navigation : FrameworkElement
    {
        public Map Map { get; set; }
    }
}
