using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TransitionManager : MonoBehaviour
{
    public static TransitionManager instance;

    public GameObject fadeImage;
    public float fadeDuration = 0.5f;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Blocks touches, fades the screen to black and loads the scene. The fade covers the whole
    /// screen, so position (the cell the transition starts from, (-1,-1) for none) does not move it.
    /// </summary>
    public void LoadSceneWithTransition(int sceneIndex, Vector2 position)
    {
        TouchManager.canTouch = false;
        StartCoroutine(FadeCoroutine(sceneIndex));
    }

    IEnumerator FadeCoroutine(int sceneIndex)
    {
        fadeImage.SetActive(true);
        Image image = fadeImage.GetComponent<Image>();
        Color col = image.color;

        for (float time = 0; time < fadeDuration; time += Time.deltaTime)
        {
            col.a = time / fadeDuration;
            image.color = col;
            yield return null;
        }

        col.a = 1;
        image.color = col;
        SceneManager.LoadScene(sceneIndex);
    }
}
