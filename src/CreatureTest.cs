/*
 * A test harness that keeps one creature instance alive at a time, chosen from the creatures array
 * by creatureIndex. Start builds the creature at index 0 and sets normal time speed. The IMGUI
 * buttons step the index with wrap-around, drive the current creature's states and quality, or
 * spawn a swap effect at the origin. CreateCreature destroys the old instance before building the
 * new one, so only one exists at a time.
 */
using UnityEngine;

public class CreatureTest : MonoBehaviour
{
    public Creature[] creatures;


    public GameObject swapEffectPrefab;

    Creature creature;
    int creatureIndex;

    void Start()
    {
        CreateCreature();

        Time.timeScale = 1;
    }

    void OnGUI()
    {
        if (GUILayout.Button("Prev Theme"))
        {
            PrevTheme();
        }

        if (GUILayout.Button("Next Theme"))
        {
            NextTheme();
        }

        // Shows the index against the last valid index, so the last of three creatures reads "2 /
        // 2".
        GUILayout.Label(string.Format("Current Creature : {0} / {1}", creatureIndex, creatures.Length - 1));

        if (GUILayout.Button("Make Start"))
        {
            creature.MakeStart();
        }

        if (GUILayout.Button("Make Happy"))
        {
            creature.MakeHappy();
        }

        if (GUILayout.Button("Make Ending"))
        {
            creature.MakeEnding();
        }

        if (GUILayout.Button("Set Quality High"))
        {
            creature.SetQuality(CreatureQuality.High);
        }

        if (GUILayout.Button("Set Quality Static"))
        {
            creature.SetQuality(CreatureQuality.Static);
        }

        if (GUILayout.Button("Swap Effect"))
        {
            GameObject swapEffect = Instantiate(swapEffectPrefab);
            swapEffect.transform.position = Vector3.zero;
        }
    }

    public void CreateCreature()
    {
        if (creature != null)
        {
            Destroy(creature.gameObject);
        }

        // Requires a non-empty creatures array and an in-range creatureIndex; the prefab must
        // carry a Creature component.
        creature = Instantiate(creatures[creatureIndex]).GetComponent<Creature>();
    }

    public void PrevTheme()
    {
        creatureIndex--;

        // Wraps below zero to the end: with three creatures, stepping back from 0 gives 2.
        if (creatureIndex == -1)
        {
            creatureIndex = creatures.Length - 1;
        }

        CreateCreature();
    }

    public void NextTheme()
    {
        creatureIndex++;

        // Wraps past the end to the start: with three creatures, stepping forward from 2 gives 0.
        if (creatureIndex == creatures.Length)
        {
            creatureIndex = 0;
        }

        CreateCreature();
    }
}
