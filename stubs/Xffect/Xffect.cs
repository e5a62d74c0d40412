// Stand-in for the Xffect effect library: its camera shake component, state only.
using UnityEngine;

public class XftCameraShakeComp : MonoBehaviour
{
}
