using UnityEngine;

/// <summary>
/// The panda button: while enableLittlePanda, a press brings the panda beside the player and takes
/// the button away; after pandaTime seconds the panda ends, and its reset gives the button back.
/// </summary>
public class SpawnPanda : MonoBehaviour
{
    public static bool enableLittlePanda = false;
    public GameObject pandaPrefab;
    public GameObject pandaButton;
    public float pandaTime = 20f;
    PandaController panda;

    void Update()
    {
        pandaButton.SetActive(enableLittlePanda);
    }

    public void OnPandaButtonPressed()
    {
        if (!enableLittlePanda)
        {
            return;
        }
        enableLittlePanda = false;
        pandaButton.SetActive(false);
        Vector3 playerPos = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).transform.position;
        GameObject pandaObject = Instantiate(pandaPrefab, new Vector3(playerPos.x + 1, playerPos.y, playerPos.z), Quaternion.identity);
        panda = pandaObject.GetComponent<PandaController>();
        Constants.isPandaAlive = true;
        PandaTutorial.isButtonPress = true;
        Invoke("EndPanda", pandaTime);
    }

    void EndPanda()
    {
        Constants.isPandaAlive = false;
        panda.PandaDie();
    }
}
