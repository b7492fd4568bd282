// Stand-in for the Cinemachine package (Cinemachine): the virtual camera holds its target, lens and
// pipeline components as plain data; nothing is rendered.
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public class CinemachineVirtualCamera : Behaviour
    {
        public Transform Follow;
        public LensSettings m_Lens;

        /// <summary>The component of that type on the camera's object.</summary>
        public T GetCinemachineComponent<T>() where T : Component => GetComponent<T>();
    }

    public class CinemachineFramingTransposer : Behaviour
    {
        public Vector3 m_TrackedObjectOffset;
    }
}
