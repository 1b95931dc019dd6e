/*
 * Runs the level-select screen: buttons tagged levelButton are unlocked when PlayerPrefs holds 1
 * under their name, and choosing a level plays a loading animation before loading the scene
 * asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

[System.Serializable]
public class levelEventHandler : MonoBehaviour
{
    public GameObject mainHolder;
    private GameObject[] levelBtns;
    private Sprite unlockedSprite;

    void Awake()
    {
        levelBtns = GameObject.FindGameObjectsWithTag("levelButton");
    }

    void Start()
    {
        // Resetting the time scale lets WaitForSeconds, which counts scaled time, finish in
        // loadLevel.
        Time.timeScale = 1f;
        foreach (GameObject item in levelBtns)
        {
            // A button named level2 loads levelIcons/unlocked/level2_unlocked.
            unlockedSprite = (Sprite)Resources.Load("levelIcons/unlocked/" + item.name + "_unlocked", typeof(Sprite));
            if (PlayerPrefs.GetInt(item.name) == 1)
            {
                item.GetComponent<Button>().interactable = true;
                item.GetComponent<Image>().sprite = unlockedSprite;
            }
        }
    }

    public void levelSelectBackBtn()
    {
        mainHolder.animation.Play("levelSelectAnimationBack");
    }

    public void loadLevel(int levelID)
    {
        // loadLevel(3) loads the scene named level3.
        StartCoroutine(loadLevel("level" + levelID));
    }

    IEnumerator loadLevel(string name)
    {
        mainHolder.animation.Play("loadingScreenUpAnimation");
        // Waits the length of the Animation's default clip.
        yield return new WaitForSeconds(mainHolder.animation.clip.length);

        Application.LoadLevelAsync(name);
    }
}
