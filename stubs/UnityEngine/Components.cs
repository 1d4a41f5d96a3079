// Stand-in for the Unity engine for this project: built-in components, assets, Resources, Debug and Screen.
// Nothing is drawn and no sound is made; the state sits in [SerializeField] fields, which Instantiate copies.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// Moved by its velocity at every fixed step; no gravity, no collisions.
/// </summary>
public class Rigidbody : Component
{
    [SerializeField]
    private float m_Mass = 1;

    public Vector3 velocity { get; set; }
    public float mass { get => m_Mass; set => m_Mass = value; }

    public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;
}

public class Renderer : Component
{
    [SerializeField]
    private Material m_Material;

    public Material sharedMaterial { get => m_Material; set => m_Material = value; }
}

public class MeshRenderer : Renderer
{
}

public class Material : Object
{
    public Vector2 mainTextureOffset { get; set; }
}

public class CanvasGroup : Behaviour
{
    [SerializeField]
    private float m_Alpha = 1;
    [SerializeField]
    private bool m_Interactable = true;

    public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
    public bool interactable { get => m_Interactable; set => m_Interactable = value; }
}

/// <summary>
/// Plays nothing; it keeps the name of the clip last played or faded to.
/// </summary>
public class Animation : Behaviour
{
    public string playingClipName { get; private set; }

    public bool Play(string animation)
    {
        playingClipName = animation;
        return true;
    }

    public void CrossFade(string animation) => playingClipName = animation;
}

public sealed class AudioClip : Object
{
    internal AudioClip()
    {
    }
}

/// <summary>
/// The speaker's stand-in: Play prints one line with the clip, loop and volume.
/// </summary>
public class AudioSource : Behaviour
{
    [SerializeField]
    private AudioClip m_Clip;
    [SerializeField]
    private bool m_Loop;
    [SerializeField]
    private float m_Volume = 1;

    public AudioClip clip { get => m_Clip; set => m_Clip = value; }
    public bool loop { get => m_Loop; set => m_Loop = value; }
    public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }

    /// <summary>
    /// True from Play until Stop: the stand-in knows no clip's length.
    /// </summary>
    public bool isPlaying { get; private set; }

    public void Play()
    {
        if (clip == null)
            return;
        isPlaying = true;
        Console.Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "AudioSource.Play clip={0} loop={1} volume={2}", clip.name, loop, volume));
    }

    public void Stop() => isPlaying = false;
}

public class TextAsset : Object
{
    public TextAsset(string text)
    {
        this.text = text;
    }

    public string text { get; }
}

public sealed class Sprite : Object
{
    internal Sprite()
    {
    }
}

/// <summary>
/// Reads the folder Resources beside the running program; a path names a file without its extension.
/// </summary>
public static class Resources
{
    private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

    /// <summary>
    /// The same object for the same file, as in Unity; null when there is no such file or T is another kind.
    /// </summary>
    public static T Load<T>(string path) where T : Object
    {
        string file = FindFile(path);
        if (file == null)
            return null;
        string key = typeof(T).Name + ":" + file;
        if (!loaded.TryGetValue(key, out Object asset))
        {
            asset = typeof(T) == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file))
                : typeof(T) == typeof(AudioClip) ? new AudioClip()
                : typeof(T) == typeof(Sprite) ? new Sprite() : null;
            if (asset == null)
                return null;
            asset.name = Path.GetFileNameWithoutExtension(file);
            loaded[key] = asset;
        }
        return (T)asset;
    }

    // The file at that path with any extension, or none.
    private static string FindFile(string path)
    {
        string full = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "Resources", path));
        string directory = Path.GetDirectoryName(full);
        return !Directory.Exists(directory) ? null : Directory.GetFiles(directory).OrderBy(f => f, StringComparer.Ordinal)
            .FirstOrDefault(f => f == full || Path.ChangeExtension(f, null) == full);
    }
}

public static class Debug
{
    public static void Log(object message) => Console.Out.WriteLine(message?.ToString() ?? "Null");
    public static void LogError(object message) => Console.Out.WriteLine("Error: " + (message?.ToString() ?? "Null"));
}

public static class Screen
{
    public static int width => 1280;
    public static int height => 720;
}
