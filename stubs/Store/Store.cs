// Stand-in for the app store (not the store itself): the game hands it the name of an item to
// buy, and it answers on a later frame (at the tenth poll after the request, the caller polling
// once a frame from its Update), always unpaid. It grants nothing, and no key, setting, start or
// class makes it answer paid.
using System;
using System.Collections.Generic;

public class Store
{
    const int answerAfter = 10;
    int polled;
    readonly Queue<KeyValuePair<string, int>> asked = new Queue<KeyValuePair<string, int>>();

    // Sends a purchase request for the item.
    public void Buy(string itemName) { asked.Enqueue(new KeyValuePair<string, int>(itemName, polled + answerAfter)); }

    // Hands each request whose time has come to answer(item, paid), paid being false.
    public void Poll(Action<string, bool> answer)
    {
        polled++;
        while (asked.Count > 0 && asked.Peek().Value <= polled) answer(asked.Dequeue().Key, false);
    }
}
