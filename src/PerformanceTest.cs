/*
 * Stress scene for creature rendering. It spawns 50 creatures on one scaled, rotated block, shows
 * frame time and FPS, and offers buttons to add creatures, switch creature quality by broadcast
 * event, or destroy them all. The background scrolls every physics step.
 */
using System.Collections.Generic;
using UnityEngine;
using GaldaBex.MVC;

public class PerformanceTest : MonoBehaviour {
    public FPSCalculator fpsCalculator;

    public BackGround backGround;
    public Block block;

    public GameObject creaturePrefab;
    public List<GameObject> creatures;

    void Start () {
        creatures = new List<GameObject>();

        Application.targetFrameRate = 60;
        // Fixed 432 by 768 full-screen output at 60 Hz, so runs compare at one resolution.
        Screen.SetResolution(432, 768, true, 60);

        block.transform.localScale = new Vector3(2, 2, 2);
        block.Rotation = 0.2f;

        for (int i = 0; i < 50; i++)
        {
            CreateCreature();
        }
    }

    private void OnGUI()
    {
        GUILayout.Label("");

        GUI.contentColor = Color.white;
        GUI.contentColor = Color.grey;
        GUILayout.Label("Creatures : " + creatures.Count);
        GUILayout.Label(string.Format("{0:0.0} ms, {1:0.} fps", fpsCalculator.MSec, fpsCalculator.FPS.ToString("F2")));
        GUI.contentColor = Color.white;
        if (GUILayout.Button("Create Creature")) CreateCreature();
        GUILayout.Label("");
        if(GUILayout.Button("Set High")) CommandManager.DispatchEvent(new GamePlayEvent("DoChangeCreatureQualityHigh"));
        GUILayout.Label("");
        if (GUILayout.Button("Set Static")) CommandManager.DispatchEvent(new GamePlayEvent("DoChangeCreatureQualityStatic"));
        GUILayout.Label("");
        if (GUILayout.Button("Clear")) Clear();
    }
    
    public void Clear()
    {
        foreach (GameObject go in creatures)
        {
            Destroy(go);
        }
        // A new list replaces the old one after every object is destroyed, so the count shows 0.
        creatures = new List<GameObject>();
    }

    private void FixedUpdate()
    {
        // Moves 0.01 per fixed step. At a 0.02 s fixed timestep that is 0.5 units per second.
        backGround.Y += 0.01f;
    }

    private void CreateCreature()
    {
        GameObject go = Instantiate(creaturePrefab);
        Creature creature = go.GetComponent<Creature>();
        // Each creature gets the same block as its ParentBlock, but its transform is not
        // reparented.
        creature.ParentBlock = block;
        creature.MakeHappy();
        
        creatures.Add(go);
    }
}
