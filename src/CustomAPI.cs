using UnityEngine;

/// <summary>
/// Purpose: Parent class of the API classes; finds the request handler, the local database and the UI handlers in the scene
/// </summary>
public class CustomAPI : MonoBehaviour
{
    protected APIHandler apiHandler;
    protected DBHandler dbHandler;
    protected GameHandler uiHandlerObject;
    protected SplashHandler splashHandler;

    private void Awake()
    {
        apiHandler = FindObjectOfType<APIHandler>();
        dbHandler = FindObjectOfType<DBHandler>();
        uiHandlerObject = FindObjectOfType<GameHandler>();
        splashHandler = FindObjectOfType<SplashHandler>();
    }
}
