// Stand-in for the EasyTouch asset (HedgehogTeam.EasyTouch.EasyTouch): the static gesture events, raised by the host's Raise* calls since there is no touch screen. Not EasyTouch itself.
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

        /// <summary>One finger held in place: TouchStart, LongTapStart, LongTap, LongTapEnd.</summary>
        public static void RaiseLongTap(Vector2 position)
        {
            var g = Make(position, 1);
            if (On_TouchStart != null) On_TouchStart(g);
            if (On_LongTapStart != null) On_LongTapStart(g);
            if (On_LongTap != null) On_LongTap(g);
            if (On_LongTapEnd != null) On_LongTapEnd(g);
        }

        /// <summary>The finger's gestures from one point to another: the start, then one per step (the last at the end point).</summary>
        static List<Gesture> Steps(Vector2 from, Vector2 to, int steps)
        {
            var list = new List<Gesture> { Make(from, 1) };
            steps = steps < 1 ? 1 : steps;
            for (int i = 1; i <= steps; i++)
            {
                var g = Make(Vector2.Lerp(from, to, (float)i / steps), 1);
                g.deltaPosition = g.position - list[i - 1].position;
                list.Add(g);
            }
            return list;
        }

        /// <summary>One finger moves across the screen: TouchStart, SwipeStart, Swipe per step, SwipeEnd.</summary>
        public static void RaiseSwipe(Vector2 from, Vector2 to, int steps = 5)
        {
            var gs = Steps(from, to, steps);
            if (On_TouchStart != null) On_TouchStart(gs[0]);
            if (On_SwipeStart != null) On_SwipeStart(gs[0]);
            for (int i = 1; i < gs.Count; i++)
                if (On_Swipe != null) On_Swipe(gs[i]);
            if (On_SwipeEnd != null) On_SwipeEnd(gs[gs.Count - 1]);
        }

        /// <summary>As a swipe, for a finger that started on a picked object: TouchStart, DragStart, Drag per step, DragEnd.</summary>
        public static void RaiseDrag(Vector2 from, Vector2 to, int steps = 5)
        {
            var gs = Steps(from, to, steps);
            if (On_TouchStart != null) On_TouchStart(gs[0]);
            if (On_DragStart != null) On_DragStart(gs[0]);
            for (int i = 1; i < gs.Count; i++)
                if (On_Drag != null) On_Drag(gs[i]);
            if (On_DragEnd != null) On_DragEnd(gs[gs.Count - 1]);
        }

        /// <summary>Two fingers around a centre: TouchStart2Fingers, then PinchOut (spreading, amount &gt; 0) or PinchIn (closing, amount &lt; 0) with deltaPinch = |amount|, then PinchEnd.</summary>
        public static void RaisePinch(Vector2 center, float amount)
        {
            var g = Make(center, 2);
            if (On_TouchStart2Fingers != null) On_TouchStart2Fingers(g);
            g.deltaPinch = Mathf.Abs(amount);
            if (amount > 0 && On_PinchOut != null) On_PinchOut(g);
            if (amount < 0 && On_PinchIn != null) On_PinchIn(g);
            if (On_PinchEnd != null) On_PinchEnd(g);
        }
    }
}
