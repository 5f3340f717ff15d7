// Stand-in for the Ultimate Isometric Toolkit asset (Assets.UltimateIsometricToolkit.Scripts.Utils.Isometric): the projection between iso space and the screen. Not the toolkit itself.
using UnityEngine;

namespace Assets.UltimateIsometricToolkit.Scripts.Utils
{
    /// <summary>
    /// A 2:1 projection: iso x runs right-up, iso z left-up, iso y straight up; world
    /// x = x - z, y = (x + z) / 2 + y, and depth z = x + z - y (farther tiles lie behind).
    /// </summary>
    public static class Isometric
    {
        /// <summary>Height from which a screen ray starts down into the scene.</summary>
        const float RayStartHeight = 1000f;

        public static Vector3 IsoToUnitySpace(Vector3 iso)
        {
            return new Vector3(iso.x - iso.z, (iso.x + iso.z) * 0.5f + iso.y, iso.x + iso.z - iso.y);
        }

        /// <summary>The iso point at height isoY that shows at the given world x and y.</summary>
        static Vector3 UnityToIso(Vector3 world, float isoY)
        {
            float sum = 2f * (world.y - isoY);
            return new Vector3((world.x + sum) * 0.5f, isoY, (sum - world.x) * 0.5f);
        }

        /// <summary>The Unity world point (x, y) at which an iso point shows: callers place transforms and the camera there.</summary>
        public static Vector2 IsoToScreen(Vector3 isoPosition)
        {
            return IsoToUnitySpace(isoPosition);
        }

        public static Vector3 ScreenToIsoPoint(Vector2 screenPoint, float isoY)
        {
            return UnityToIso(Camera.main.ScreenToWorldPoint(screenPoint), isoY);
        }

        /// <summary>The ground iso point that shows at a Unity world point (x, y), the inverse of IsoToScreen.</summary>
        public static Vector3 ScreenToIso(Vector2 screenPoint)
        {
            return UnityToIso(screenPoint, 0f);
        }

        /// <summary>The iso-space ray of all points that show at a screen point, from high above into the scene.</summary>
        public static Ray ScreenSpaceToIsoRay(Vector2 screenPoint, Camera camera)
        {
            var origin = UnityToIso(camera.ScreenToWorldPoint(screenPoint), RayStartHeight);
            return new Ray(origin, new Vector3(1f, -1f, 1f));
        }
    }
}
