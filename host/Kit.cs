// Small builders the scenes and prefabs are made of: objects at slash paths, with the components and
// inspector values the scripts read.
using System.Collections.Generic;
using UnityEngine;

static class Kit
{
    // The object at a slash path under parent (null: a new root), made where missing, at local pose zero.
    public static GameObject Obj(GameObject parent, string path)
    {
        GameObject current = parent;
        foreach (string part in path.Split('/'))
        {
            Transform found = current != null ? current.transform.Find(part) : null;
            if (found != null)
            {
                current = found.gameObject;
                continue;
            }
            current = New(current, part, 0f, 0f, 0f);
        }
        return current;
    }

    public static GameObject Obj(GameObject parent, string path, float x, float y, float z)
    {
        GameObject go = Obj(parent, path);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // Always a new child (names repeat on a block: many tiles, several hazards of a kind).
    public static GameObject New(GameObject parent, string name, float x, float y, float z)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static T Add<T>(GameObject parent, string path) where T : Component
    {
        return Obj(parent, path).AddComponent<T>();
    }

    public static UIButton Button(GameObject parent, string path)
    {
        return Add<UIButton>(parent, path);
    }

    public static UIActionBtn ActionButton(GameObject parent, string path)
    {
        return Add<UIActionBtn>(parent, path);
    }

    public static SpriteText Text(GameObject parent, string path, string text)
    {
        SpriteText st = Add<SpriteText>(parent, path);
        st.Text = text;
        return st;
    }

    public static GameObject Hide(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    public static GameObject Tag(GameObject go, string tag)
    {
        go.tag = tag;
        return go;
    }

    // A box collider of the given size, its centre raised by centerY in the object's space.
    public static BoxCollider Box(GameObject go, float sx, float sy, float sz, float centerY, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(sx, sy, sz);
        box.center = new Vector3(0f, centerY, 0f);
        box.isTrigger = trigger;
        return box;
    }

    // An object drawn by a renderer, nothing more.
    public static GameObject Art(GameObject parent, string path)
    {
        GameObject go = Obj(parent, path);
        go.AddComponent<Renderer>();
        return go;
    }

    public static ParticleSystem Particles(GameObject parent, string path)
    {
        return Add<ParticleSystem>(parent, path);
    }

    public static Animation Anim(GameObject go)
    {
        return go.AddComponent<Animation>();
    }

    public static AudioSource Audio(GameObject go)
    {
        return go.AddComponent<AudioSource>();
    }

    public static GameNotificationEffect.EffectTransition Fade(GameNotificationEffect.EffectTransition.eTransitionState state,
        float from, float to, float speed)
    {
        GameNotificationEffect.EffectTransition e = new GameNotificationEffect.EffectTransition();
        e.state = state;
        e.fadeFrom = from;
        e.fadeTo = to;
        e.fadeSpeed = speed;
        return e;
    }

    // A white overlay that runs one fade, as the splash and the UI use.
    public static GameNotificationEffect FadeObject(GameObject parent, string path, bool fadeIn, float speed)
    {
        GameNotificationEffect effect = Add<GameNotificationEffect>(parent, path);
        effect.effects = new GameNotificationEffect.EffectTransition[]
        {
            fadeIn
                ? Fade(GameNotificationEffect.EffectTransition.eTransitionState.FadeIn, 0f, 1f, speed)
                : Fade(GameNotificationEffect.EffectTransition.eTransitionState.FadeOut, 1f, 0f, speed)
        };
        Add<SpriteRoot>(effect.gameObject, "white");
        return effect;
    }

    // The lines of a data file under Resources, split at commas: `#` lines and blank lines are skipped, as the scripts do.
    public static List<string[]> Data(string path)
    {
        List<string[]> rows = new List<string[]>();
        TextAsset asset = Resources.Load(path) as TextAsset;
        if (asset == null)
        {
            return rows;
        }
        foreach (string line in asset.text.Split('\n'))
        {
            if (line.Contains("#") || line.Trim().Length == 0)
            {
                continue;
            }
            string[] cells = line.Split(',');
            for (int i = 0; i < cells.Length; i++)
            {
                cells[i] = cells[i].Trim();
            }
            rows.Add(cells);
        }
        return rows;
    }
}
