/*
 * Draw swaps the materials of every child renderer for outline-shader copies and keeps the
 * originals per renderer. Update then pulses the outline width of each copy, and OnDisable puts
 * the originals back and destroys the copies. UpdateColor rebuilds the copies with the current
 * my_color. The outline shader is loaded once and shared by all instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighlightScript : MonoBehaviour 
{
    public Color my_color = Color.yellow;
    [Range(1f,20f)]
    public float min_value = 5f;
    [Range(1f, 20f)]
    public float max_value = 9f;
    public float anti_speed = 500f;
    /// <summary>
    /// Static, so the first Draw loads it from Resources and later Draws reuse it.
    /// </summary>
    static Shader _highlight;

    /// <summary>
    /// OnDisable looks up every current child renderer here, so the renderers must be the same set
    /// Draw recorded.
    /// </summary>
    private Dictionary<Renderer, Material[]> base_material;
    private List<KeyValuePair<Material, float>> new_materials_and_scale;
    private float timer;
    private bool started;
    private float target_time = 1;

    [ContextMenu("Draw")]
    public void Draw()
    {        
        if (_highlight == null)
        {
            _highlight = Resources.Load<Shader>("Shaders/Outlined_Diffuse_Bumped");
            
        }

        base_material = new Dictionary<Renderer, Material[]>();
        new_materials_and_scale = new List<KeyValuePair<Material, float>>();

        var renderers = gameObject.GetComponentsInChildren<Renderer>();
        foreach (var r in renderers)
        {
            base_material.Add(r, r.sharedMaterials);
            List<Material> mats = new List<Material>();
            for (int i = 0; i < r.sharedMaterials.Length; i ++)
            {
                var copy = new Material(r.sharedMaterials[i]);
                copy.shader = _highlight;
                copy.name = "Highlight";
                copy.SetColor("_OutlineColor", my_color);
                // Slider values are divided by 1000, so the default min_value of 5 gives a width
                // of 0.005.
                copy.SetFloat("_Outline", min_value/1000f);
                // Update multiplies the width by the smallest lossy scale axis, so a renderer
                // scaled (2, 3, 1) uses 1.
                new_materials_and_scale.Add(new KeyValuePair<Material, float>(copy,Mathf.Min(r.transform.lossyScale.x,r.transform.lossyScale.y, r.transform.lossyScale.z)));
                mats.Add(copy);
            }
            r.sharedMaterials = mats.ToArray();
        }
        started = true;
    }

    [ContextMenu("Update color")]
    public void UpdateColor()
    {
        // Before Draw there is nothing to recolour; after it the new copies replace the pulse list.
        if (new_materials_and_scale == null)
            return;
        new_materials_and_scale.Clear();
        var renderers = gameObject.GetComponentsInChildren<Renderer>();
        foreach (var r in renderers)
        {
            
            List<Material> mats = new List<Material>();
            for (int i = 0; i < r.sharedMaterials.Length; i++)
            {
                // This copies the materials that are currently assigned, which are already the
                // highlight copies after Draw.
                var copy = new Material(r.sharedMaterials[i]);
                copy.shader = _highlight;
                copy.name = "Highlight";
                copy.SetColor("_OutlineColor", my_color);
                copy.SetFloat("_Outline", min_value / 1000f);
                new_materials_and_scale.Add(new KeyValuePair<Material, float>(copy, Mathf.Min(r.transform.lossyScale.x, r.transform.lossyScale.y, r.transform.lossyScale.z)));
                mats.Add(copy);
            }
            r.sharedMaterials = mats.ToArray();
        }
    }

    public void OnDisable()
    {
        if (base_material == null)
            return;

        var renderers = gameObject.GetComponentsInChildren<Renderer>();
        foreach(var r in renderers)
        {
                     
            r.sharedMaterials = base_material[r];
        }
        // The highlight copies are no longer shown, so they go, and Update stops touching them.
        foreach (var pair in new_materials_and_scale)
            Destroy(pair.Key);
        new_materials_and_scale.Clear();
    }

    private void Update()
    {
        if (!started)
            return;

        float min = min_value/1000;
        float max = max_value/1000;

        // PingPong moves v from 0 to max - min and back. With the defaults 5 and 9 the range is
        // 0.004, and Time.time / 500 climbs 0.002 per second, so one sweep takes 2 seconds.
        float v = Mathf.PingPong(Time.time / anti_speed, max - min);
        
        foreach (var pair in new_materials_and_scale)
        {
            // The width is the base value plus v, times the renderer's scale, which gives 0.005 to
            // 0.009 at scale 1.
            pair.Key.SetFloat("_Outline",(v + min) * pair.Value);
        }
    }
}
