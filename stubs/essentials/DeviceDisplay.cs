// Stand-in for Xamarin.Essentials' DeviceDisplay and DisplayInfo: the main display of a phone,
// 1080 x 1920 pixels at density 3 (360 x 640 device-independent units), upright.
namespace Xamarin.Essentials
{
    public enum DisplayOrientation
    {
        Unknown,
        Portrait,
        Landscape
    }

    public enum DisplayRotation
    {
        Unknown,
        Rotation0,
        Rotation90,
        Rotation180,
        Rotation270
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation, DisplayRotation rotation)
        {
            Width = width;
            Height = height;
            Density = density;
            Orientation = orientation;
            Rotation = rotation;
        }

        public double Width { get; }

        public double Height { get; }

        public double Density { get; }

        public DisplayOrientation Orientation { get; }

        public DisplayRotation Rotation { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>
        /// Built once with fixed values, whereas Xamarin.Essentials reads the live display on every
        /// get, so rotating or resizing would change it there.
        /// </summary>
        public static DisplayInfo MainDisplayInfo { get; } =
            new DisplayInfo(1080, 1920, 3, DisplayOrientation.Portrait, DisplayRotation.Rotation0);
    }
}
