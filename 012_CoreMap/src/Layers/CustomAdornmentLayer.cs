/*
 * Draws a needle image, and optionally a frame image over it, as a screen-space adornment in one
 * corner of the canvas. The constructors store the images, the corner and the scale. DrawCore
 * scales the needle's pixel size by SizePercentage and puts the centre 10 pixels in from the
 * chosen corner. It draws the needle rotated by RotateAngle, then the frame unrotated at the same
 * centre and size, so the frame sits on top of the needle.
 */
using System.Collections.ObjectModel;
using Core.Common.Enumerations;
using ThinkGeo.Core;

namespace Core.Map.Layers
{
    public class CustomAdornmentLayer : AdornmentLayer
    {
        public CustomAdornmentLayer(GeoImage needleImage, Position position, int sizePercentage)
        {
            NeedleImage = needleImage;
            Position = position;
            SizePercentage = sizePercentage;
        }

        public CustomAdornmentLayer(GeoImage needleImage, GeoImage frameImage, Position position, int sizePercentage)

        {
            NeedleImage = needleImage;
            FrameImage = frameImage;
            Position = position;
            SizePercentage = sizePercentage;
        }

        public GeoImage NeedleImage { get; set; }

        public GeoImage FrameImage { get; set; }

        /// <summary>
        /// Applied only to the needle; the frame is always drawn at angle 0.
        /// </summary>
        public float RotateAngle { get; set; }

        public Position Position { get; set; }

        /// <summary>
        /// Percent of the needle's native pixel size: 100 keeps it, 50 halves it, and this size is
        /// used for both images.
        /// </summary>
        public int SizePercentage { get; set; }

        protected override void DrawCore(GeoCanvas canvas, Collection<SimpleCandidate> labelsInAllLayers)
        {
            int centerX = 0;
            int centerY = 0;
            // Multiplying before dividing keeps integer precision: 50% of a 65-pixel needle gives
            // 50*65/100 = 32, truncated.
            int overlayImageWidth = SizePercentage * NeedleImage.Width / 100;
            int overlayImageHeight = SizePercentage * NeedleImage.Height / 100;
            // Each case puts the centre half the image size plus a 10-pixel margin from both
            // edges; any other Position leaves the centre at (0,0).
            switch (Position)
            {
                case Position.TopLeft:
                    centerX = overlayImageWidth / 2 + 10;
                    centerY = overlayImageHeight / 2 + 10;
                    break;
                case Position.TopRight:
                    centerX = (int)canvas.Width - overlayImageWidth / 2 - 10;
                    centerY = overlayImageHeight / 2 + 10;
                    break;
                case Position.BottomLeft:
                    centerX = overlayImageWidth / 2 + 10;
                    centerY = (int)canvas.Height - overlayImageHeight / 2 - 10;
                    break;
                case Position.BottomRight:
                    // Example: an 800x600 canvas with a 32x32 image gives centre (800-16-10,
                    // 600-16-10) = (774, 574).
                    centerX = (int)canvas.Width - overlayImageWidth / 2 - 10;
                    centerY = (int)canvas.Height - overlayImageHeight / 2 - 10;
                    break;
            }

            canvas.DrawScreenImage(NeedleImage, centerX, centerY, overlayImageWidth, overlayImageHeight, DrawingLevel.LevelFour, 0, 0, RotateAngle);

            if (FrameImage != null)
            {
                // The frame's size comes from the needle's dimensions, so it is stretched to match
                // the needle, not drawn at its own size.
                canvas.DrawScreenImage(FrameImage, centerX, centerY, overlayImageWidth, overlayImageHeight, DrawingLevel.LevelFour, 0, 0, 0);
            }
        }
    }
}
