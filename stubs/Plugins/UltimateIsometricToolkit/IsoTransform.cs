// Stand-in for the Ultimate Isometric Toolkit asset (Assets.UltimateIsometricToolkit.Scripts.Core.IsoTransform): an iso position and size that place the Transform. Not the toolkit itself.
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using UnityEngine;

namespace Assets.UltimateIsometricToolkit.Scripts.Core
{
    public class IsoTransform : MonoBehaviour
    {
        [SerializeField] Vector3 _position;
        [SerializeField] Vector3 _size = Vector3.one;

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

        public Vector3 Size { get { return _size; } set { _size = value; } }

        void Awake()
        {
            transform.position = Isometric.IsoToUnitySpace(_position);
        }
    }
}
