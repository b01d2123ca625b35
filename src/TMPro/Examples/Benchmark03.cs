/*
 * Spawns NumberOfNPC copies of a yellow '@' at the origin to compare text renderers. SpawnType 0
 * creates TextMeshPro objects, and any other value creates legacy TextMesh objects that use
 * TheFont.
 */
using UnityEngine;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType;
        public int NumberOfNPC = 12;
        public Font TheFont;

        private void Awake()
        {

        }

        // Use this for initialization
        private void Start()
        {
            // All copies share one position, so they overlap exactly; the default count is 12.
            for (int i = 0; i < NumberOfNPC; i++)
            {

                if (SpawnType == 0)
                {
                    TextMeshPro tmp = new GameObject().AddComponent<TextMeshPro>();
                    tmp.transform.position = new Vector3(0, 0, 0);
                    tmp.alignment = TextAlignmentOptions.Center;
                    tmp.fontSize = 96;
                    tmp.text = "@";
                    tmp.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    TextMesh textItem = new GameObject().AddComponent<TextMesh>();
                    // Legacy TextMesh draws with its renderer's material, so the font's own
                    // material is set here before the font itself is assigned.
                    textItem.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    textItem.font = TheFont;
                    textItem.transform.position = new Vector3(0, 0, 0);
                    textItem.anchor = TextAnchor.MiddleCenter;
                    textItem.fontSize = 96;
                    textItem.color = new Color32(255, 255, 0, 255);
                    textItem.text = "@";
                }

            }
        }
    }
}
