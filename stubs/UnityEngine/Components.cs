// Stand-in for Unity's built-in components and assets. Nothing is rendered, played or simulated:
// each keeps the state the scripts set, so that it can be read back.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        public float speed = 1f;
        private Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }

        // A trigger that has been set reads back as true.
        public bool GetBool(string name)
        {
            bool value;
            return parameters.TryGetValue(name, out value) && value;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AnimationClip : Object
    {
    }

    public sealed class Camera : Behaviour
    {
        // The first active, enabled camera tagged MainCamera.
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(camera => camera.enabled && camera.tag == "MainCamera"); }
        }
    }

    public class Renderer : Component
    {
        public Material[] materials;
    }

    public sealed class Material : Object
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public sealed class BoxCollider : Collider
    {
    }

    // A contact handed in by the host: the other object and its collider.
    public sealed class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
            collider = other.GetComponent<Collider>();
        }

        public GameObject gameObject { get; private set; }
        public Collider collider { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
    }

    public sealed class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
    }

    public sealed class GUITexture : Behaviour
    {
        public Texture texture;
    }

    public class Texture : Object
    {
    }

    public sealed class Sprite : Object
    {
    }

    public enum TextureFormat
    {
        RGB24
    }

    public sealed class Texture2D : Texture
    {
        private readonly int width, height;
        private readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        // Would copy a block of the screen. Nothing is rendered, so the screen is black and the
        // pixels, black from the start, stay as they are.
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream image = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(image, CompressionLevel.Fastest, true))
            {
                // Texture rows run bottom up, PNG rows top down; each row starts with filter 0.
                for (int y = height - 1; y >= 0; y--)
                {
                    zlib.WriteByte(0);
                    zlib.Write(pixels, y * width * 3, width * 3);
                }
            }
            byte[] header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 2;
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", image.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream png, string type, byte[] data)
        {
            byte[] chunk = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            byte[] number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(chunk);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in chunk)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (0u - (crc & 1)));
            }
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            png.Write(number);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
