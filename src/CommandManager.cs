using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Sprite;
using UnityEngine;

/// <summary>
/// Runs the drama's events (enter, execute, drop the finished ones) and holds the sprites the
/// drama made, by id.
/// </summary>
public class CommandManager
{
    static CommandManager instance;
    public List<CommandBase> EventsList = new List<CommandBase>();
    readonly Dictionary<int, GSprite> sprites = new Dictionary<int, GSprite>();

    public static CommandManager Instance
    {
        get { return instance ?? (instance = new CommandManager()); }
    }

    public void AddEvent(CommandBase e)
    {
        EventsList.Add(e);
    }

    /// <summary>
    /// A new event enters and runs its first tick in the same frame; finished ones are dropped.
    /// </summary>
    public void Update()
    {
        foreach (CommandBase e in EventsList.ToArray())
        {
            if (e.State == EventsState.None)
            {
                e.Enter();
            }
            if (e.State == EventsState.Execute)
            {
                e.Execute();
            }
        }
        EventsList.RemoveAll(e => e.State == EventsState.Exit);
    }

    public void Clear()
    {
        EventsList.Clear();
        foreach (int id in new List<int>(sprites.Keys))
        {
            RemoveSpriteByID(id);
        }
    }

    public CommandBase GetEventById(int id)
    {
        return EventsList.Find(e => e.CommandId == id);
    }

    /// <summary>
    /// Makes a drama sprite's model (named "Drama_{id}", showing the name) at the local pose and
    /// keeps it under the id.
    /// </summary>
    public GSprite AddSprite(int id, string name, int occupation, Vector3 pos, Vector3 rot)
    {
        RemoveSpriteByID(id);
        GSprite sprite = new GSprite { Name = "Drama_" + id, ShowName = name, Occupation = occupation };
        sprite.Start();
        sprite.The3DGameObject.layer = LayerMask.NameToLayer("Drama");
        sprite.Trans.localPosition = pos;
        sprite.Trans.localEulerAngles = rot;
        // The model's clips: one per action, as long as an action played once.
        Animation anim = sprite.The3DGameObject.AddComponent<Animation>();
        foreach (string clip in System.Enum.GetNames(typeof(GActions)))
        {
            anim.AddClip(new AnimationClip { name = clip, length = 0.8f }, clip);
        }
        sprites[id] = sprite;
        return sprite;
    }

    public GSprite GetSpriteByID(int id)
    {
        GSprite sprite;
        return sprites.TryGetValue(id, out sprite) ? sprite : null;
    }

    public bool RemoveSpriteByID(int id)
    {
        GSprite sprite = GetSpriteByID(id);
        if (sprite == null)
        {
            return false;
        }
        sprites.Remove(id);
        Object.Destroy(sprite.The3DGameObject);
        return true;
    }
}
