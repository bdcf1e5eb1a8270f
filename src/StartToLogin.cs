public class StartToLogin : UnityEngine.MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        // Starts loading the "Login" scene as soon as this object starts.
        UnityEngine.Application.LoadLevelAsync("Login");
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
