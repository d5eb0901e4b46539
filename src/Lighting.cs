/*
 * Draws a lightning bolt with two line renderers and a flash light. GenerateLighting runs from the
 * context menu and builds a six-point path from points in Coords. Boom fades the line alpha and
 * light intensity up and then back down, and ShowLighting starts Boom.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

public class Lighting : MonoBehaviour {

  public LineRenderer objectLighting;
  public LineRenderer auraLighting;
  public Light ShineLight;

  private List<Vector3> Coords;
  public void Start()
  {
  }

  [ContextMenu("GenerateLighting")]
  void GenerateLighting()
  {
    Vector3[] coords = new Vector3[6];
    // The bolt starts high above the origin, at y = 21, and each later point is chosen from the
    // unscaled Coords.
    coords [0] = new Vector3 (0, 21000f * 0.001f, 0);
    float minX = -2000f * 0.001f;
    float minZ = -2000f * 0.001f;
    float maxX = 2000f * 0.001f;
    float maxZ = 2000f * 0.001f;
    float h = 750 * 0.001f;
    for (int i = 1; i < coords.Length; i++)
    {
      // Candidates lie within 0.1 of the current height h and inside the current X/Z box. The
      // first box is ±2 around the origin.
      var list = Coords.Where(p => p.y <= h+0.001f*100 && p.y >= h-0.001f*100 && p.z >= minZ && p.z <= maxZ && p.x >= minX && p.x <= maxX).ToList();
      if (list.Count != 0)
      {
        coords[i] = list[UnityEngine.Random.Range(0, list.Count)];
        // After a pick, the box narrows to ±0.45 around that point and h drops by 0.25, so
        // successful picks search at heights 0.75, 0.5, 0.25, 0 and -0.25.
        minX = coords[i].x - 0.001f*450;
        minZ = coords[i].z - 0.001f*450;
        maxX = coords[i].x + 0.001f*450;
        maxZ = coords[i].z + 0.001f*450;
        h-= 0.001f*250;
        // The box is built from the unscaled point, and only the stored vertex is scaled by 5.
        coords[i] *=5;
      }
      else
        coords[i] = Vector3.zero;
      Debug.Log(i + " " + coords[i] + " " + list.Count);
    }
    // The flash light sits on the third point and is aimed back at the origin.
    ShineLight.transform.position = coords[2];
    ShineLight.transform.rotation = Quaternion.LookRotation(Vector3.zero - coords[2]);
    objectLighting.SetVertexCount(6);
    objectLighting.SetPositions(coords);

    // The aura is a coarser three-point line through the first, third and last points.
    auraLighting.SetVertexCount(3);
    auraLighting.SetPosition(0, coords[0]);
    auraLighting.SetPosition(1, coords[2]);
    auraLighting.SetPosition(2, coords[5]);
  }

  IEnumerator Boom()
  {
    ShineLight.gameObject.SetActive(true);
    Color StartColor = new Color32(223, 154, 154, 0);
    Color EndColor = new Color32(0, 23, 255, 0);
    while (true)
    {
      // Each frame closes a part of the gap that depends on deltaTime. At 60 fps about a sixth of
      // the gap closes per frame, so alpha reaches 0.9 after about 13 frames.
      EndColor.a = StartColor.a = Mathf.Lerp(EndColor.a, 1, Time.deltaTime * 10f);
      ShineLight.intensity = Mathf.Lerp(ShineLight.intensity, 8, Time.deltaTime * 20f);
      objectLighting.SetColors(StartColor, EndColor);
      auraLighting.SetColors(StartColor, EndColor);
      // The lerp never reaches its target, so these thresholds end each phase and snap the values
      // to their exact ends.
      if (EndColor.a >= 0.9f)
      {
        ShineLight.intensity = 8f;
        EndColor.a = StartColor.a = 1f;
        objectLighting.SetColors(StartColor, EndColor);
        auraLighting.SetColors(StartColor, EndColor);
        break;
      }
      yield return new WaitForEndOfFrame();
    }
    while (true)
    {
      EndColor.a = StartColor.a = Mathf.Lerp(EndColor.a, 0, Time.deltaTime * 10f);
      ShineLight.intensity = Mathf.Lerp(ShineLight.intensity, 0f, Time.deltaTime * 20f);
      objectLighting.SetColors(StartColor, EndColor);
      auraLighting.SetColors(StartColor, EndColor);
      if (EndColor.a <= 0.1f)
      {
        EndColor.a = StartColor.a = 0f;
        objectLighting.SetColors(StartColor, EndColor);
        auraLighting.SetColors(StartColor, EndColor);
        ShineLight.intensity = 0f;
        ShineLight.gameObject.SetActive(false);

        break;
      }
      yield return new WaitForEndOfFrame();
    }
  }

  public void ShowLighting()
  {
    StartCoroutine("Boom");
  }
}
