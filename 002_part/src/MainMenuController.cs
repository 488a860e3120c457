using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// An empty component with no inspector fields and no methods.
/// </summary>
public class MainMenuController : MonoBehaviour
{
}
