// Stand-in for ArcGIS's Silverlight geometry, symbols and task results: plain values that draw nothing.
namespace ESRI.ArcGIS.Client.Geometry
{
    public class Geometry
    {
        // Brings a point's X into -180 to 180, the world once round in degrees.
        public static Geometry NormalizeCentralMeridian(Geometry geometry)
        {
            MapPoint point = geometry as MapPoint;
            return point == null ? geometry : new MapPoint(((point.X + 180) % 360 + 360) % 360 - 180, point.Y);
        }
    }

    public class MapPoint : Geometry
    {
        public MapPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }

    public class Envelope : Geometry
    {
        public Envelope(double x1, double y1, double x2, double y2)
        {
            XMin = x1;
            YMin = y1;
            XMax = x2;
            YMax = y2;
        }

        public double XMin { get; set; }

        public double YMin { get; set; }

        public double XMax { get; set; }

        public double YMax { get; set; }
    }
}

namespace ESRI.ArcGIS.Client.Symbols
{
    public class Symbol
    {
    }

    public class SimpleMarkerSymbol : Symbol
    {
    }
}

namespace ESRI.ArcGIS.Client.Tasks
{
    public class FeatureSet
    {
    }
}
