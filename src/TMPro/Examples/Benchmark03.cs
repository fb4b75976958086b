/*
 * Spawns NumberOfNPC copies of a yellow "@" glyph at size 96 when the scene starts. Depending on
 * SpawnType, they use either TextMeshPro or Unity's legacy TextMesh with TheFont. Every object is
 * placed at the origin, so the copies overlap. This lets the two text systems be compared under
 * the same load.
 */
using UnityEngine;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {

        public int SpawnType;
        public int NumberOfNPC = 12;
        public Font TheFont;

        void Awake()
        {
        }

        // Use this for initialization
        void Start()
        {
            for (int i = 0; i < NumberOfNPC; i++)
            {
                // Zero selects TextMeshPro; any other value selects TextMesh, which needs TheFont
                // assigned.
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMeshPro txt = go.AddComponent<TextMeshPro>();
                    txt.alignment = TextAlignmentOptions.Center;
                    txt.fontSize = 96;
                    txt.text = "@";
                    txt.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    
                    TextMesh textMesh = go.AddComponent<TextMesh>();
                    // The renderer is given the font's own material so the legacy glyphs draw with
                    // the atlas of the assigned font.
                    textMesh.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    textMesh.font = TheFont;
                    textMesh.anchor = TextAnchor.MiddleCenter;
                    textMesh.fontSize = 96;
                    textMesh.color = new Color32(255, 255, 0, 255);
                    textMesh.text = "@";
                }
            }
        }
    }

}
