// Stand-ins for the asset-store packages the scripts use: the car camera and car controller (RCC_*),
// the spline mover (SWS), the camera image effects (CameraFilterPack_*), the standard camera scripts
// (UnityStandardAssets.Utility) and the tween library (DG.Tweening, of which nothing is called).
// They keep the fields the scripts set; nothing moves or is drawn.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public float distance;
    public GameObject playerCar;

    public void SetPlayerCar(GameObject car) => playerCar = car;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float handbrakeInput;
}

public class CameraFilterPack_3D_Scan_Scene : MonoBehaviour { }

public class CameraFilterPack_Color_GrayScale : MonoBehaviour { }

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public void Stop() => enabled = false;
    }
}

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
    }

    public class AutoMoveAndRotate : MonoBehaviour { }
}

namespace DG.Tweening { }
