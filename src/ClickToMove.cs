using UnityEngine;

// 角色模型上的点击移动开关; the preview turns it off, actors are moved by MoveController
public class ClickToMove : MonoBehaviour
{
}
