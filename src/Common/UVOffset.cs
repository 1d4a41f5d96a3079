/*
 * Scrolls a mesh's main texture while Play is set. Each frame it advances the UV offset by SpeedX
 * and SpeedY per second and wraps each axis back to 0 once it reaches 1. It writes to
 * sharedMaterial, so every renderer that uses that material scrolls too.
 */
using UnityEngine;

namespace Renlelor.Common
{
    public class UVOffset : MonoBehaviour
    {
         public MeshRenderer renderer;
         public float SpeedX;
         public float SpeedY = 1;
        public bool Play;

        // Start is called before the first frame update
        void Start()
        {
            // If no renderer was assigned, this falls back to the MeshRenderer on the same object.
            if(renderer == null)
            {
                renderer = this.GetComponent<MeshRenderer>();
            }
            
        }

        // Update is called once per frame
        void Update()
        {
            if (Play == false)
            {
                return;
            }

            if (renderer == null)
            {
                return;
            }

            if (this.gameObject.activeSelf == true)
            {
               
                Vector2 offset = renderer.sharedMaterial.mainTextureOffset;
                offset.x += Time.deltaTime * SpeedX;
                // The offset resets to 0 rather than subtracting 1: 0.98 + 0.05 = 1.03 becomes 0,
                // which drops the 0.03. A negative speed lowers the offset without ever wrapping.
                if (offset.x >= 1)
                {
                    offset.x = 0;
                }

                offset.y += Time.deltaTime * SpeedY;
                if (offset.y >= 1)
                {
                    offset.y = 0;
                }

                renderer.sharedMaterial.mainTextureOffset = offset;
            }
          
           
        }
    }
}
