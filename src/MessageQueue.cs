/*
 * Shows messages one at a time through the single scene instance. Add puts each message in a
 * static queue and starts the display coroutine only when the queue was empty. Show peeks at the
 * head, fades it in over 0.75 s, holds it for its time, fades it out, then dequeues it and starts
 * again if more are waiting. Awake must run before any Add, since it creates the queue and sets
 * the instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageQueue : MonoBehaviour
{
    public Image icon;
    public Text label;
    public Text xp_label;
    public CanvasGroup group;

    private static Queue<Message> queue;
    static MessageQueue instance;

    public static void Add(Message message)
    {
        queue.Enqueue(message);
        // A count of one means nothing is showing; otherwise the running coroutine will reach this
        // message.
        if (queue.Count == 1)
        {
            instance.StartCoroutine(instance.Show());
        }
    }

    private void Awake()
    {
        queue = new Queue<Message>();
        instance = this;
    }
    IEnumerator Show()
    {
        // Peek keeps the shown message queued, so the count stays above zero and Add starts no
        // second coroutine.
        var msg = queue.Peek();
        group.alpha = 0;
        label.text = Translator.Translate(msg.text);
        icon.sprite = msg.icon;
        icon.enabled = icon.sprite != null;
        // Zero XP leaves the XP line empty.
        xp_label.text = msg.xp ==0 ? string.Empty : string.Format("+ {0} XP", msg.xp.ToString());
        float timer = 0;
        float time_to_show = 0.75f;
        while (timer < time_to_show)
        {
            timer += Time.deltaTime;
            group.alpha = timer / time_to_show;
            yield return null;
        }
        group.alpha = 1;
        yield return new WaitForSeconds(msg.time);
        // Fade-out counts the same timer back down, so it lasts as long as the fade-in.
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            group.alpha = timer / time_to_show;
            yield return null;
        }
        group.alpha = 0;
        queue.Dequeue();
        if(queue.Count>0)
            StartCoroutine(Show());
    }
}
/// <summary>
/// Defaults to 2.5 s with no icon and zero XP. Constructors chain through this(text), so unset
/// fields keep these values.
/// </summary>
public class Message
{
    public string text;
    public Sprite icon;
    public int xp;
    public float time;

    public Message(string text)
    {
        this.text = text;
        this.xp = 0;
        this.time = 2.5f;
    }
    public Message(string text, Sprite icon) : this(text)
    {
        this.icon = icon;
    }
    public Message(string text, int xp) : this(text)
    {
        this.xp = xp;
    }
    public Message(string text, Sprite icon, int xp) : this(text, icon)
    {
        this.xp = xp;
    }
    /// <summary>
    /// Overloads differ only by number type: an int argument sets xp, a float such as 4f sets time.
    /// </summary>
    public Message(string text, Sprite icon, float time) : this(text, icon)
    {
        this.time = time;
    }
    public Message(string text, Sprite icon, int xp, float time):this(text,icon,xp)
    {
        this.time = time;
    }
    public Message(string text, float time) : this(text)
    {
        this.time = time;
    }
}
