/*
 * Types out the TextMesh's starting text one character every 0.03 seconds, so 100 characters take
 * about 3 seconds. After a further 2 seconds it activates boatScene, plays the AudioSource on
 * SoundToActive and hides prisoneScene.
 */
using UnityEngine;
using System.Collections;

public class LetterByLetterPrinting : MonoBehaviour
{
    public GameObject boatScene, prisoneScene, SoundToActive;
    string str;
    private AudioSource presssound, resumesound;
    private TextMesh textmesh;
    void Start()
    {
        textmesh = gameObject.GetComponent<TextMesh>();
        presssound = gameObject.GetComponent<AudioSource>();
        resumesound = SoundToActive.GetComponent<AudioSource>();
        // The full text is passed in before the coroutine's first step overwrites it with one
        // character.
        StartCoroutine(AnimateText(textmesh.text));
    }
    IEnumerator AnimateText(string strComplete)
    {
        int i = 0;
        str = "";
        while (i < strComplete.Length)
        {
            str += strComplete[i++];
            textmesh.text = str;
            yield return new WaitForSeconds(0.03f);
        }
        yield return new WaitForSeconds(2);

        boatScene.SetActive(true);
        resumesound.Play();
        prisoneScene.SetActive(false);

    }
    // Update is called once per frame
    void Update()
    {

    }
}
