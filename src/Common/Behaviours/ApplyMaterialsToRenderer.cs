/*
 * OnEnable caches the required Renderer, and every OnGUI call, including in edit mode, then
 * assigns the materials array to it.
 */
using UnityEngine;

namespace Common.Behaviours {
    [RequireComponent(typeof(Renderer)), ExecuteInEditMode()]
    public class ApplyMaterialsToRenderer : MonoBehaviour
    {

        public Material[] materials;

        Renderer render;

        private void OnEnable()
        {
            render = GetComponent<Renderer>();
        }

        private void OnGUI()
        {
            render.materials = materials;
        }


    }

}
