// Stand-in for the native popup plugin's MNPopup: there is no native dialog here, so the dialog is made of engine objects that the host can see and click.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MNPopup
{
    readonly string title;
    readonly string message;
    readonly List<KeyValuePair<string, Action>> actions = new List<KeyValuePair<string, Action>>();
    readonly List<Action> dismissListeners = new List<Action>();

    public MNPopup(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public void AddAction(string title, Action action)
    {
        actions.Add(new KeyValuePair<string, Action>(title, action));
    }

    public void AddDismissListener(Action listener)
    {
        dismissListeners.Add(listener);
    }

    // A click on an action's button runs the action, closes the dialog and runs the dismiss listeners.
    public void Show()
    {
        GameObject dialog = new GameObject("MNPopup");
        dialog.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.8f);
        dialog.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        AddText(dialog, "title", title, new Vector3(0f, 100f, 0f));
        AddText(dialog, "message", message, new Vector3(0f, 30f, 0f));
        for (int i = 0; i < actions.Count; i++)
        {
            Action action = actions[i].Value;
            Text label = AddText(dialog, actions[i].Key, actions[i].Key, new Vector3((i - (actions.Count - 1) / 2f) * 200f, -80f, 0f));
            label.gameObject.AddComponent<Button>().onClick.AddListener(() =>
            {
                action();
                UnityEngine.Object.Destroy(dialog);
                foreach (Action listener in dismissListeners)
                {
                    listener();
                }
            });
        }
    }

    static Text AddText(GameObject dialog, string name, string text, Vector3 localPosition)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(dialog.transform);
        obj.transform.localPosition = localPosition;
        Text label = obj.AddComponent<Text>();
        label.text = text;
        return label;
    }
}
