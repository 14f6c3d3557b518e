using UnityEngine;

/// <summary>
/// Purpose: Parent class of the API classes; finds the request handler, the local database and the UI handlers in the scene
/// </summary>
public class CustomAPI : MonoBehaviour
{
    protected APIHandler apiHandler;
    protected DBHandler dbHandler;
    protected GameHandler uI_HandlerObject;
    protected SplashHandler splashHandler;

    private void Awake()
    {
        apiHandler = FindObjectOfType<APIHandler>();
        dbHandler = FindObjectOfType<DBHandler>();
        uI_HandlerObject = FindObjectOfType<GameHandler>();
        splashHandler = FindObjectOfType<SplashHandler>();
    }
}
