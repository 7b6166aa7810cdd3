using System;
using UnityEngine;

/// <summary>
/// What the scene and prefab files would hold, written as code: helpers that make objects,
/// components and the inspector's values for the scene builders in this folder.
/// </summary>
public static class Build
{
    public static GameObject Go(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    /// <summary>A GameObject held out of the scene, only cloned by Instantiate.</summary>
    public static GameObject Prefab(string name)
    {
        return Engine.Prefab(new GameObject(name));
    }

    public static T Add<T>(GameObject go) where T : Component, new()
    {
        return go.AddComponent<T>();
    }

    /// <summary>Sets a serialized field by name, as the inspector would.</summary>
    public static T Set<T>(T component, string field, object value)
    {
        return Inspector.Set(component, field, value);
    }

    public static UILabel Label(GameObject parent, string name, string text = "", float x = 0f, float y = 0f)
    {
        UILabel label = Add<UILabel>(Go(name, parent, x, y));
        label.text = text;
        return label;
    }

    public static UISprite Sprite(GameObject parent, string name, string spriteName = null, float x = 0f, float y = 0f)
    {
        UISprite sprite = Add<UISprite>(Go(name, parent, x, y));
        sprite.spriteName = spriteName ?? name;
        return sprite;
    }

    /// <summary>A button with its collider, its On Click handler (target.method) and a label.</summary>
    public static UIButton Button(GameObject parent, string name, MonoBehaviour target, string method, float x = 0f, float y = 0f)
    {
        GameObject go = Go(name, parent, x, y);
        BoxCollider box = Add<BoxCollider>(go);
        box.size = new Vector3(300f, 60f, 1f);
        UIButton button = Add<UIButton>(go);
        if (target != null) button.onClick.Add(new EventDelegate(target, method));
        return button;
    }

    /// <summary>A blank placeholder clip with a name (and a length, for music that ends).</summary>
    public static AudioClip Clip(string name, float length = 0f)
    {
        return new AudioClip(name, length);
    }

    /// <summary>Blank clips named name1, name2, ...</summary>
    public static AudioClip[] Clips(string name, int count, float length = 0f)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = Clip(name + (i + 1), length);
        return clips;
    }

    public static AudioSource Speaker(GameObject parent, string name)
    {
        return Add<AudioSource>(Go(name, parent));
    }

    public static AudioSource[] Speakers(GameObject parent, string name, int count)
    {
        AudioSource[] speakers = new AudioSource[count];
        for (int i = 0; i < count; i++) speakers[i] = Speaker(parent, name + (i + 1));
        return speakers;
    }

    /// <summary>A blank placeholder movie on a renderer's material, as MovieScript reads it.</summary>
    public static MovieScript Movie(GameObject parent, string name)
    {
        GameObject go = Go(name, parent);
        MeshRenderer renderer = Add<MeshRenderer>(go);
        MovieTexture movie = new MovieTexture();
        movie.name = name;
        renderer.material = new Material(name);
        renderer.material.mainTexture = movie;
        return Add<MovieScript>(go);
    }
}
