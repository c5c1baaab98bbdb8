using Microsoft.Xna.Framework;

namespace PlatformerGSM
{
    /// <summary>
    /// A set of helpful methods for working with rectangles.
    /// </summary>
    static class RectangleExtensions
    {
        /// <summary>
        /// Gets the position of the center of the bottom edge of the rectangle.
        /// </summary>
        public static Vector2 GetBottomCenter(this Rectangle rect)
        {
            return new Vector2(rect.X + rect.Width / 2.0f, rect.Bottom);
        }

        /// <summary>
        /// Gets how far rectangle a has to move to leave rectangle b, along each axis,
        /// towards the side of b that a's centre is on. Zero when they don't overlap.
        /// </summary>
        public static Vector2 GetIntersectionDepth(this Rectangle a, Rectangle b)
        {
            if (!a.Intersects(b))
                return Vector2.Zero;

            float depthX = a.Center.X < b.Center.X ? b.Left - a.Right : b.Right - a.Left;
            float depthY = a.Center.Y < b.Center.Y ? b.Top - a.Bottom : b.Bottom - a.Top;
            return new Vector2(depthX, depthY);
        }
    }
}
