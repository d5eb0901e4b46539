/*
 * Start sets up the translator with Russian if no language is loaded yet, then loads the Game
 * scene on top of this one and hands the operation to the loading screen. GroundClick and
 * WaterClick raise matching events for subscribers, and the other fields are references for other
 * code.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadControllers : MonoBehaviour 
{
    public int level;
    public string level_tag;

    public GameObject camera_to_destroy;
    public Transform default_scene_objects;
    public Transform realtime_scene_objects;
    public Transform enemy_parent;

    public Transform[] default_player_position;
    public Light sun;
    public TreeLoader tree_loader;
    public LoadingScreen loading_screen;

    void Start()
    {
        if (!Translator.Loaded)
            Translator.Init(Languages.Ru);
        
        loading_screen.Show(SceneManager.LoadSceneAsync("Game", LoadSceneMode.Additive));       
    }

    //EVENTS/////////////////////////////////////////////////////////////////////////////

    public void GroundClick()
    {
        OnGroundClick?.Invoke();
    }

    public void WaterClick()
    {
        OnWaterClick?.Invoke();
    }

    public event System.Action OnGroundClick;
    public event System.Action OnWaterClick;
}
