/*
 * Declares a component with no fields or methods of its own.
 */
using UnityEngine;

namespace Common.Behaviours {
    public class CopyPasteCollidersTree : MonoBehaviour
    {

    }

}
