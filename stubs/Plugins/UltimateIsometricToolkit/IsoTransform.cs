// Stand-in for the Ultimate Isometric Toolkit asset (Assets.UltimateIsometricToolkit.Scripts.Core.IsoTransform): an iso position that places the Transform. Not the toolkit itself.
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using UnityEngine;

namespace Assets.UltimateIsometricToolkit.Scripts.Core
{
    public class IsoTransform : MonoBehaviour
    {
        [SerializeField] Vector3 _position;

        /// <summary>Setting it moves the Transform to the projected point.</summary>
        public Vector3 Position
        {
            get { return _position; }
            set
            {
                _position = value;
                transform.position = Isometric.IsoToUnitySpace(value);
            }
        }

        void Awake()
        {
            transform.position = Isometric.IsoToUnitySpace(_position);
        }
    }
}
