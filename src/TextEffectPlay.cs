/*
 * A damage text that starts red and fades to transparent grey.
 */
using UnityEngine;

public class TextEffectPlay : TextEffect {

    protected override void initSetting()
    {
        myEndColor =  new Color(.5f, .5f, .5f, 0f);
        myStartColor = new Color(1, 0, 0, 1);
    }
}
