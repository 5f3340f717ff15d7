// Stand-in for the EasyTouch asset (HedgehogTeam.EasyTouch.EasyTouch): the static gesture events, raised by the host's RaiseSimpleTap since there is no touch screen. Not EasyTouch itself.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HedgehogTeam.EasyTouch
{
    public class EasyTouch : MonoBehaviour
    {
        public delegate void TouchStartHandler(Gesture gesture);
        public delegate void SimpleTapHandler(Gesture gesture);
        public delegate void LongTapStartHandler(Gesture gesture);
        public delegate void LongTapHandler(Gesture gesture);
        public delegate void LongTapEndHandler(Gesture gesture);
        public delegate void DragStartHandler(Gesture gesture);
        public delegate void DragHandler(Gesture gesture);
        public delegate void DragEndHandler(Gesture gesture);
        public delegate void SwipeStartHandler(Gesture gesture);
        public delegate void SwipeHandler(Gesture gesture);
        public delegate void SwipeEndHandler(Gesture gesture);
        public delegate void TouchStart2FingersHandler(Gesture gesture);
        public delegate void PinchInHandler(Gesture gesture);
        public delegate void PinchOutHandler(Gesture gesture);
        public delegate void PinchEndHandler(Gesture gesture);

        // With no touch screen the host raises only taps: the other gestures' events are never raised here.
#pragma warning disable 67
        public static event TouchStartHandler On_TouchStart;
        public static event SimpleTapHandler On_SimpleTap;
        public static event LongTapStartHandler On_LongTapStart;
        public static event LongTapHandler On_LongTap;
        public static event LongTapEndHandler On_LongTapEnd;
        public static event DragStartHandler On_DragStart;
        public static event DragHandler On_Drag;
        public static event DragEndHandler On_DragEnd;
        public static event SwipeStartHandler On_SwipeStart;
        public static event SwipeHandler On_Swipe;
        public static event SwipeEndHandler On_SwipeEnd;
        public static event TouchStart2FingersHandler On_TouchStart2Fingers;
        public static event PinchInHandler On_PinchIn;
        public static event PinchOutHandler On_PinchOut;
        public static event PinchEndHandler On_PinchEnd;
#pragma warning restore 67

        /// <summary>A gesture at a screen point; isOverGui when a UI raycaster finds something there.</summary>
        static Gesture Make(Vector2 position, int touchCount)
        {
            var g = new Gesture { position = position, touchCount = touchCount };
            var system = EventSystem.current;
            if (system != null)
            {
                var hits = new List<RaycastResult>();
                system.RaycastAll(new PointerEventData(system) { position = position }, hits);
                g.isOverGui = hits.Count > 0;
            }
            return g;
        }

        /// <summary>One finger touches and lifts at once: TouchStart, SimpleTap.</summary>
        public static void RaiseSimpleTap(Vector2 position)
        {
            var g = Make(position, 1);
            if (On_TouchStart != null) On_TouchStart(g);
            if (On_SimpleTap != null) On_SimpleTap(g);
        }
    }
}
