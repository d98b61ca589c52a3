// The host's part for the game's first scene, "login": what its Unity scene file would hold, built
// with the engine stand-in. The boot object (SceneManager with the GameManager prefab and the
// score service key), the licence check and the log-in menu with their GUI kit controls.
using UnityEngine;

public static class FirstScene {
    public static GameObject GameManagerPrefab() {
        GameObject prefab = EngineHost.Prefab("GameManager");
        GameManager manager = prefab.AddComponent<GameManager>();
        manager.enemies = new GameObject[0];
        manager.Fighters = new Fighter[0];
        manager.weapons = new WeaponMetadata[0];
        manager.music = prefab.AddComponent<AudioSource>();
        return prefab;
    }

    public static void Register(GameObject gameManagerPrefab, string privateKey) {
        EngineHost.RegisterScene("login", () => Build(gameManagerPrefab, privateKey));
    }

    // A SceneManager as every scene holds one; its fields are set before it wakes.
    public static void Boot(GameObject gameManagerPrefab, string privateKey) {
        GameObject boot = new GameObject("SceneManager");
        boot.active = false;
        SceneManager manager = boot.AddComponent<SceneManager>();
        EngineHost.SetField(manager, "gameManager", gameManagerPrefab.GetComponent<GameManager>());
        EngineHost.SetField(manager, "PrivateKey", privateKey);
        boot.active = true;
    }

    static void Build(GameObject gameManagerPrefab, string privateKey) {
        Boot(gameManagerPrefab, privateKey);

        GameObject loginObject = new GameObject("LoginMenu");
        loginObject.active = false;
        LoginMenuHandler login = loginObject.AddComponent<LoginMenuHandler>();
        login.user = Control<GUITextField>(loginObject, "user", 412, 250);
        login.pass = Control<GUITextField>(loginObject, "pass", 412, 300);
        login.remember = Control<GUICheckbox>(loginObject, "remember", 412, 350);
        login.loginButton = Control<GUIButton>(loginObject, "login", 412, 400, "login").gameObject;
        login.registerButton = Control<GUIButton>(loginObject, "register", 412, 450, "register").gameObject;
        login.offlineModeButton = Control<GUIButton>(loginObject, "offline", 412, 500, "exit").gameObject;
        login.animation = Control<GUILoopingImage>(loginObject, "busy", 0, 0);
        login.animation.enabled = false;
        login.loginFailed = Control<GUILabel>(loginObject, "failed", 412, 550);
        login.loginFailed.enabled = false;
        login.loginFailed.text = "login failed";

        GameObject checkObject = new GameObject("GenuineCheck");
        GenuineCheckMenu check = checkObject.AddComponent<GenuineCheckMenu>();
        check.loginMenu = login;
        check.animation = Control<GUILoopingImage>(checkObject, "busy", 0, 0);
        check.label = Control<GUILabel>(checkObject, "label", 312, 300);
        check.btn = Control<GUIButton>(checkObject, "continue", 412, 400, "onContinueButton");
        check.btn.enabled = false;
    }

    // A kit control on a child object; a button sends its method to the handler on the parent.
    public static T Control<T>(GameObject parent, string name, float x, float y, string method = null) where T : Component {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        T control = child.AddComponent<T>();
        if (control is GUIControl c) {
            c.rect = new Rect(x, y, 200, 40);
            c.target = parent;
            c.method = method;
            if (c is GUIButton button) button.text = name;
        }
        return control;
    }
}
