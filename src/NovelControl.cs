/*
 * Runs a visual-novel scene from a line-based script. TextLoad fills TextList, Start sets up the
 * flag images and character sprites, and AutoTuip moves act forward through the lines. A line's
 * first char either names a speaker slot, which AutoTuipina shows in a timed bubble and animates
 * through SpriteChange, or is a marker that opens the reply choice, starts the card game, jumps to
 * a branch or leaves the scene. A chosen reply is stored in EventControl, answered by the opponent
 * and rewarded with random opponent cards.
 */
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class NovelControl : MonoBehaviour
{
    //Флаги диалогов
    public Image F1;
    public Image F2;
    public Image F3;
    public Image F4;
    public Image F5;

    //Спойлеры спрайтов
    public GameObject Sprite1;
    public GameObject Sprite2; 
    public GameObject Sprite3;
    public Transform Sprite;

    //Projeсtion
    public Transform NewCard1;
    public Transform NewCard2;
    public Transform NewCard3;
    /// <summary>
    /// TextList holds one script line per entry, and act indexes into it.
    /// </summary>
    public List<string> TextList;

    //Текущая реплика и эмоции спрайтов с предыдущей репликой
    public int act;
    public char S1E;
    public char S2E;
    public char S3E;
    public char S1D;
    public char S2D;
    public char S3D;
    /// <summary>
    /// Rewind plays while Re, the auto-advance toggle, is on.
    /// </summary>
    public Animation Rewind;
    public Toggle Re;

    //Диалоговые окна
    public Animation D1;
    public Animation D2;
    public Animation D3;
    public Text DT1;
    public Text DT2;
    public Text DT3;
    public Image DI1;
    public Image DI2;
    public Image DI3;
    /// <summary>
    /// BGButton is disabled while a line is being shown, and it is enabled again once auto-advance
    /// is off.
    /// </summary>
    public Button BGButton;
    /// <summary>
    /// Rep1 and Rep2 hold the two reply choices shown on the Replic panel.
    /// </summary>
    public Text Rep1;
    public Text Rep2;
    public GameObject Replic;
    /// <summary>
    /// s is the current script line; AutoTuip sets it, and AutoTuipina and RewindClick read it.
    /// </summary>
    private string s;

    /// <summary>
    /// Turning Re on plays Rewind and unlocks BGButton. Turning it off stops the running
    /// AutoTuipina coroutine, clears the bubbles and stops Rewind. In both cases, if the current
    /// line is longer than five chars, the next line is shown at once without the one-second pause.
    /// </summary>
    public void RewindClick()
    {
        if (Re.isOn == true)
        {
            BGButton.interactable = true;
            Rewind.Play("Rewind");
        }
        else
        {
            StopAllCoroutines();
            DialogClear();
            Rewind.Stop();
        }
        if (s.Length > 5)
        {
            AutoTuip(false);
        }
    }

    /// <summary>
    /// Must run before any AutoTuip. It reloads the script and resets act to -1. It sets every
    /// emotion to 'N', so a first speaker line with emotion 'N' does not call SpriteChange. It also
    /// resets the slot 1 and slot 3 poses to '1'.
    /// </summary>
    public void NovelInicialization()   //Инициализация сюжета 
    {
        TextLoad();
        act = -1;
        S1E = 'N';
        S2E = 'N';
        S3E = 'N';
        S1D = '1';
        S3D = '1';
    }

    /// <summary>
    /// Stops all three bubble animations, shrinks them to zero scale and resets their height to
    /// 140. Callers rely on this reset, because the bubble code adds to the current height instead
    /// of setting it. For example, a 30-char line adds 50, so without the reset two such lines
    /// would reach 240.
    /// </summary>
    public void DialogClear()   //Очистка диалоговых окон
    {
        
        //окошки текста
        D1.Stop();
        D2.Stop();
        D3.Stop();

        //их анимации
        D1.transform.localScale = new Vector3(0, 0, 0);
        D2.transform.localScale = new Vector3(0, 0, 0);
        D3.transform.localScale = new Vector3(0, 0, 0);

        //размер окошек
        D1.GetComponent<RectTransform>().sizeDelta = new Vector2(D1.GetComponent<RectTransform>().sizeDelta.x, 140);
        D2.GetComponent<RectTransform>().sizeDelta = new Vector2(D2.GetComponent<RectTransform>().sizeDelta.x, 140);
        D3.GetComponent<RectTransform>().sizeDelta = new Vector2(D3.GetComponent<RectTransform>().sizeDelta.x, 140);
    }

    /// <summary>
    /// The normal script is Text/Con plus LauncherSelect, while "Win" loads Text/Fin plus Frend
    /// instead. The text is split on '\n' only, one entry per line. If the resource is missing, TA
    /// is null and reading its text throws.
    /// </summary>
    public void TextLoad()  //загрузка диалогового сценария
    {
        TextList.Clear();
        TextAsset TA;
        if (EventControl.LauncherSelect != "Win")
        {
             TA = Resources.Load("Text/Con" + EventControl.LauncherSelect) as TextAsset;
           
        }
        else
        {
            TA = Resources.Load("Text/Fin" + EventControl.Frend) as TextAsset;
        }
        this.TextList = TA.text.Split('\n').ToList();
    }

    /// <summary>
    /// The order matters: the script is loaded first, and all sprites exist before AutoTuip can
    /// call SpriteChange or SpriteAnim on them.
    /// </summary>
    void Start() //Проверка выбора персонажа, спайнов
    {
        GetComponent<NovelControl>().NovelInicialization();
        GetComponent<SoundControl>().MusicStart(EventControl.LauncherSelect);

        // The BG folder is Claire F1, Jyn F2, Alia F3 and Brienne F4. Eretria loads F1 only in
        // Story Mod.
        switch (EventControl.LauncherSelect)
        {
            case "Claire":
                F1.sprite = Resources.Load<Sprite>("BG/F1/1");
                F2.sprite = Resources.Load<Sprite>("BG/F1/2");
                F3.sprite = Resources.Load<Sprite>("BG/F1/3");
                F4.sprite = Resources.Load<Sprite>("BG/F1/4");
                F5.sprite = Resources.Load<Sprite>("BG/F1/4");
                break;

            case "Alia":
                F1.sprite = Resources.Load<Sprite>("BG/F3/1");
                F2.sprite = Resources.Load<Sprite>("BG/F3/2");
                F3.sprite = Resources.Load<Sprite>("BG/F3/3");
                F4.sprite = Resources.Load<Sprite>("BG/F3/4");
                F5.sprite = Resources.Load<Sprite>("BG/F3/4");
                break;

            case "Brienne":
                F1.sprite = Resources.Load<Sprite>("BG/F4/1");
                F2.sprite = Resources.Load<Sprite>("BG/F4/2");
                F3.sprite = Resources.Load<Sprite>("BG/F4/3");
                F4.sprite = Resources.Load<Sprite>("BG/F4/4");
                F5.sprite = Resources.Load<Sprite>("BG/F4/4");
                break;

            case "Jyn":
                F1.sprite = Resources.Load<Sprite>("BG/F2/1");
                F2.sprite = Resources.Load<Sprite>("BG/F2/2");
                F3.sprite = Resources.Load<Sprite>("BG/F2/3");
                F4.sprite = Resources.Load<Sprite>("BG/F2/4");
                F5.sprite = Resources.Load<Sprite>("BG/F2/4");
                break;

            case "Eretria":
                if (EventControl.LauncherMod == "Story Mod")
                {
                    F1.sprite = Resources.Load<Sprite>("BG/F1/1");
                    F2.sprite = Resources.Load<Sprite>("BG/F1/2");
                    F3.sprite = Resources.Load<Sprite>("BG/F1/3");
                    F4.sprite = Resources.Load<Sprite>("BG/F1/4");
                    F5.sprite = Resources.Load<Sprite>("BG/F1/4");
                }
                // If none of CR, AR, BR or JR equals 1, Frend stays empty and no slot 2 sprite is
                // made. Otherwise the loop draws 1 to 4, since the int upper bound of Range is
                // exclusive, and redraws until the drawn character's rating is above 0. Because
                // one rating equals 1, the loop ends.
                if (EventControl.JR != 1 && EventControl.AR != 1 && EventControl.CR != 1 && EventControl.BR != 1)
                {
                    EventControl.Frend = "";
                }
                else
                {
                    EventControl.Frend = "";
                    while (EventControl.Frend == "")
                    {
                        int x = UnityEngine.Random.Range(1, 5);
                        switch (x)
                        {
                            case 1:
                                if (EventControl.CR > 0)
                                {
                                    EventControl.Frend = "Claire";
                                }
                                break;
                            case 2:
                                if (EventControl.AR > 0)
                                {
                                    EventControl.Frend = "Alia";
                                }
                                break;
                            case 3:
                                if (EventControl.BR > 0)
                                {
                                    EventControl.Frend = "Brienne";
                                }
                                break;
                            case 4:
                                if (EventControl.JR > 0)
                                {
                                    EventControl.Frend = "Jyn";
                                }
                                break;
                        }
                    }
                    // The friend prefab is named after Frend. It is moved 85 units left and made
                    // fully transparent by setting alpha 0 on its Spine color.
                    Sprite2 = Instantiate(Resources.Load<GameObject>(EventControl.Frend));
                    Sprite2.transform.SetParent(Sprite, false);
                    Sprite2.transform.position = new Vector3(Sprite2.transform.position.x - 85, Sprite2.transform.position.y, Sprite2.transform.position.z);
                    Sprite2.GetComponent<ListAnim>().Spine.GetComponent<ListAnim>().Spine.color = new Color(1, 1, 1, 0);
                }

                break;
        }
        Sprite1 = Instantiate(Resources.Load<GameObject>("Blade"));
        Sprite1.transform.SetParent(Sprite, false);

        // Slot 3 uses the prefab named after LauncherSelect and also starts transparent.
        Sprite3 = Instantiate(Resources.Load<GameObject>(EventControl.LauncherSelect));
        Sprite3.transform.SetParent(Sprite, false);
        Sprite3.GetComponent<ListAnim>().Spine.GetComponent<ListAnim>().Spine.color = new Color(1, 1, 1, 0);

        //Проваливаемся в новеллу
        if (EventControl.LauncherMod == "Free Mod")
        {
            // Free Mod skips the script and starts the game right away. Any other mode shows the
            // first line after a one-second pause through AutoTuip(true).
            GetComponent<GameControl>().GameStart();
        }
        else
        {
            AutoTuip(true);
            
        }
    }

    /// <summary>
    /// Decodes a line header: s[0] picks slot 1, 2 or 3, and s[2] picks emotion N, S or R. Slots 1
    /// and 3 also use S1D or S3D to choose the anim1, anim2 or anim3 variant, while slot 2 always
    /// uses anim3. For example, "3 R" with S3D '2' plays anim2R on Sprite3, looping on track 0 at
    /// normal speed. Any other char does nothing.
    /// </summary>
    public void SpriteChange(string s)  //Работа спрайтов
    {
        switch (s[0])
        {
            case '1':
                switch (s[2])
                {
                    case 'N':
                        switch (S1D)
                        {
                            case '1':
                                Sprite1.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0,Sprite1.GetComponent<ListAnim>().anim1N,true).TimeScale = 1;
                                
                                break;
                            case '2':
                                Sprite1.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite1.GetComponent<ListAnim>().anim2N, true).TimeScale = 1;
                                
                                break;
                            case '3':
                                Sprite1.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite1.GetComponent<ListAnim>().anim3N, true).TimeScale = 1;
                                
                                break;
                        }
                        break;
                    case 'S':
                        switch (S1D)
                        {
                            case '1':
                                Sprite1.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite1.GetComponent<ListAnim>().anim1S, true).TimeScale = 1;
                                break;
                            case '2':
                                Sprite1.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite1.GetComponent<ListAnim>().anim2S, true).TimeScale = 1;
                                break;
                            case '3':
                                Sprite1.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite1.GetComponent<ListAnim>().anim3S, true).TimeScale = 1;
                                break;
                        }
                        break;
                    case 'R':
                        switch (S1D)
                        {
                            case '1':
                                Sprite1.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite1.GetComponent<ListAnim>().anim1R, true).TimeScale = 1;
                                break;
                            case '2':
                                Sprite1.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite1.GetComponent<ListAnim>().anim2R, true).TimeScale = 1;
                                break;
                            case '3':
                                Sprite1.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite1.GetComponent<ListAnim>().anim3R, true).TimeScale = 1;
                                break;
                        }
                        break;
                }
                break;
            case '2':
                switch (s[2])
                {
                    case 'N':
                        Sprite2.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite2.GetComponent<ListAnim>().anim3N, true).TimeScale = 1;
                        break;
                    case 'S':
                        Sprite2.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite2.GetComponent<ListAnim>().anim3S, true).TimeScale = 1;
                        break;
                    case 'R':
                        Sprite2.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite2.GetComponent<ListAnim>().anim3R, true).TimeScale = 1;
                        break;
                }
                break;
            case '3':
                switch (s[2])
                {
                    case 'N':
                        switch (S3D)
                        {
                            case '1':
                                Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite3.GetComponent<ListAnim>().anim1N, true).TimeScale = 1;
                                break;
                            case '2':
                                Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite3.GetComponent<ListAnim>().anim2N, true).TimeScale = 1;
                                break;
                            case '3':
                                Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite3.GetComponent<ListAnim>().anim3N, true).TimeScale = 1;
                                break;
                        }
                        break;
                    case 'S':
                        switch (S3D)
                        {
                            case '1':
                                Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite3.GetComponent<ListAnim>().anim1S, true).TimeScale = 1;
                                break;
                            case '2':
                                Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite3.GetComponent<ListAnim>().anim2S, true).TimeScale = 1;
                                break;
                            case '3':
                                Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite3.GetComponent<ListAnim>().anim3S, true).TimeScale = 1;
                                break;
                        }
                        break;
                    case 'R':
                        switch (S3D)
                        {
                            case '1':
                                Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite3.GetComponent<ListAnim>().anim1R, true).TimeScale = 1;
                                break;
                            case '2':
                                Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite3.GetComponent<ListAnim>().anim2R, true).TimeScale = 1;
                                break;
                            case '3':
                                Sprite3.GetComponent<ListAnim>().Spine.AnimationState.SetAnimation(0, Sprite3.GetComponent<ListAnim>().anim3R, true).TimeScale = 1;
                                break;
                        }
                        break;
                }
                break;
        }
    }

    //Создание окошка реплик
    public void DialogCreate()
    {
        // Called for '!' lines. It hides GameControl's Novel object, turns auto-advance off and
        // shows the Replic panel with the selected character's two replies. Any other
        // LauncherSelect keeps the previous reply texts.
        GetComponent<GameControl>().Novel.SetActive(false);
        Re.isOn = false;
        Replic.SetActive(true);

        switch (EventControl.LauncherSelect)
        {
            case "Claire":
                Rep1.text = "Come on, don't worry so much, I'll dedicate my triumph to you. Either way, I'll be the winner thanks to your help.";
                Rep2.text = "Come on, don't be so cheeky. Surely you wanted to see my strong muscles? Don't worry, I'll play with you one more time sometime.";
                break;
            case "Alia":
                Rep1.text = "You just don't hear me. Hold my number. Call me when you want to hear my perspective on our relationship.";
                Rep2.text = "You just ignore everything I tell you. Eh. What can you do, but for the game I will pay you with selected booze.";
                break;
            case "Brienne":
                Rep1.text = "Don't worry, I'm sure that your career is based not only on your body, but also on charisma. You are very talented.";
                Rep2.text = "I think you should be happy about this turn of events. Now you will become even more popular!";
                break;
            case "Jyn":
                Rep1.text = "I'm sorry. I'll make Eretria change her mind.";
                Rep2.text = "I'm sorry. With so much experience in your trousers, you can easily find another job.";
                break;
        }

    }

    //Сохранение выбранной реплики
    public void ReplicClick(int x)
    {
        // x is stored as the selected character's rating, which Start later reads to pick
        // Eretria's friend. Scriptdialogina shows Rep1 when x is above 0 and Rep2 otherwise.
        // Claire's choice advances LauncherStage, and one more step is added whenever AR, JR and
        // BR are all nonzero.
        Replic.SetActive(false);
        switch (EventControl.LauncherSelect)
        {
            case "Claire":
                EventControl.CR = x;
                EventControl.LauncherStage++;
                break;
            case "Alia":
                EventControl.AR = x;
                break;
            case "Brienne":
                EventControl.BR = x;
                break;
            case "Jyn":
                EventControl.JR = x;
                break;
        }
        if (EventControl.AR != 0 && EventControl.JR != 0 && EventControl.BR != 0)
        {
            EventControl.LauncherStage++;
        }
        EventControl.LauncherStart = true;
        StartCoroutine(Scriptdialogina(x));
    }

    /// <summary>
    /// Shows the player's reply in bubble 1 for 2.5 s, then the opponent's answer in bubble 3 for 4
    /// s. It then stops the music, clears the bubbles and gives the opponent new cards.
    /// </summary>
    IEnumerator Scriptdialogina(int x)
    {
        if (x > 0)
        {
            DT1.text = Rep1.text;
        }
        else
        {
            DT1.text = Rep2.text;
        }
        // The height grows by 50 for each full 20 chars. For example, a 112-char reply adds
        // 50*5=250, reaching 390 from the 140 that DialogClear sets.
        D1.GetComponent<RectTransform>().sizeDelta = new Vector2(D1.GetComponent<RectTransform>().sizeDelta.x, D1.GetComponent<RectTransform>().sizeDelta.y + (50 * ((DT1.text.Length) / 20)));
        D1.Play("Dialog");
        yield return new WaitForSeconds(2.5f);
        DialogClear();
        switch (EventControl.LauncherSelect)
        {
            case "Claire":
                DT3.text = "You defeated me, but that doesn't mean anything. If you continue to challenge everyone, you will soon find yourself naked too.";
                break;
            case "Alia":
                DT3.text = "Yay! We'll have a great time tonight.";
                break;
            case "Brienne":
                DT3.text = "Shut up, what do you know about showbiz?";
                break;
            case "Jyn":
                DT3.text = "I don't need your sympathy.";
                break;
        }
        D3.GetComponent<RectTransform>().sizeDelta = new Vector2(D3.GetComponent<RectTransform>().sizeDelta.x, D3.GetComponent<RectTransform>().sizeDelta.y + (50 * ((DT3.text.Length) / 20)));
        D3.Play("Dialog");
        yield return new WaitForSeconds(4);
        GetComponent<SoundControl>().MusicStop(EventControl.LauncherSelect);
        DialogClear();
        GetComponent<IIControl>().Table.GetComponent<Animation>().Play("NewCard");

        int CardValue;

        int CardCount;
        // With OT1 on, one card goes to NewCard3. Otherwise two cards go to NewCard1 and then
        // NewCard2.
        if (GetComponent<GameControl>().OT1.isOn == true)
        {
            CardCount = 1;
        }
        else
        {
            CardCount = 2;
        }
        for (int i = 0; i < CardCount; i++)
        {
            // The value is drawn from 0 to 43. Each card is appended to HandOpponent, so Count - 1
            // always indexes the card just made.
            CardValue = UnityEngine.Random.Range(0, 44);
            GetComponent<IIControl>().HandOpponent.Add(Instantiate(Resources.Load<GameObject>("Card")));
            if (CardCount == 1)
            {
                GetComponent<IIControl>().HandOpponent[GetComponent<IIControl>().HandOpponent.Count - 1].transform.SetParent(NewCard3, false);
            }
            else
            {
                if (i == 0)
                {
                    GetComponent<IIControl>().HandOpponent[GetComponent<IIControl>().HandOpponent.Count - 1].transform.SetParent(NewCard1, false);
                }
                else
                {
                    GetComponent<IIControl>().HandOpponent[GetComponent<IIControl>().HandOpponent.Count - 1].transform.SetParent(NewCard2, false);
                }
            }
            GetComponent<IIControl>().HandOpponent[GetComponent<IIControl>().HandOpponent.Count - 1].GetComponent<CardControl>().Inicialization(CardValue.ToString());
            GetComponent<IIControl>().HandOpponent[GetComponent<IIControl>().HandOpponent.Count - 1].GetComponent<Animation>().Play("OpponentActive");
            // Each value is also appended after a space to both YourColection and YourDeck. For
            // example, drawing 7 and then 30 appends " 7 30".
            EventControl.YourColection += " " + CardValue;
            EventControl.YourDeck += " " + CardValue;
        }
    }


    /// <summary>
    /// Moves act forward one line and clears the bubbles, then acts on the first char. '!' opens
    /// the reply choice, and '*' starts the card game. '#' and '$' call MegaStart with 9 and 3 and
    /// turn auto-advance off. '@' animates a slot or calls MegaStart(8). Any other char is a
    /// speaker line for AutoTuipina, and x only adds its one-second pause. An empty line, or an act
    /// past the end of the list, throws.
    /// </summary>
    public void AutoTuip(bool x)    //Авто переключения реплик
    {
        act++;
        DialogClear();
        this.s = TextList[act];

        switch (s[0])
        {
            case '!':
                DialogCreate();
                break;
            case '*':
                GetComponent<GameControl>().GameStart();
                break;
            case '%':
                switch (EventControl.Frend)
                {
                    case "":
                        act = 98;
                        break;
                    case "Claire":
                        act = 41;
                        break;
                    case "Alia":
                        act = 53;
                        break;
                    case "Brienne":
                        act = 66;
                        break;
                    case "Jyn":
                        act = 81;
                        break;
                }
                AutoTuip(false);
                break;
            case '#':
                GetComponent<FrontControl>().MegaStart(9);
                Re.isOn = false;
                break;
            case '$':
                GetComponent<SoundControl>().MusicStop(EventControl.LauncherSelect);

                // When no friend was picked, Frend becomes Eretria and LauncherSelect becomes Win,
                // and TextLoad and SceneControl branch on these values.
                if (EventControl.Frend == "")
                {
                    EventControl.Frend = "Eretria";
                    EventControl.LauncherSelect = "Win";
                }
                GetComponent<FrontControl>().MegaStart(3);
                Re.isOn = false;
                break;
            case '@':
                // '@' followed by 3 or 2 calls SpriteAnim(true) on that slot and then reads the
                // next line at once. '@@' hands off to MegaStart(8), and any other second char
                // does nothing.
                switch (this.s[1])
                {
                    case '3':
                        Sprite3.GetComponent<ListAnim>().SpriteAnim(true);
                        AutoTuip(false);
                        break;
                    case '2':
                        Sprite2.GetComponent<ListAnim>().SpriteAnim(true);
                        AutoTuip(false);
                        break;
                    case '@':
                        GetComponent<FrontControl>().MegaStart(8);
                        break;
                }
                break;
            default:
                StartCoroutine(AutoTuipina(x));
                break;
        }
    }

    //Проигрывание реплик противников
    public void OpponentTalk(string s)
    {
        // Shows s in bubble 3 right after a DialogClear. The height grows by 50 for each full 20
        // chars, so 45 chars adds 100.
        DialogClear();
        DT3.text = s;
        D3.GetComponent<RectTransform>().sizeDelta = new Vector2(D3.GetComponent<RectTransform>().sizeDelta.x, D3.GetComponent<RectTransform>().sizeDelta.y + (50 * ((DT3.text.Length) / 20)));
        D3.Play("Dialog");
    }

    IEnumerator AutoTuipina(bool x) //Проигрывание реплик с промежутком
    {
        // The header is five chars: s[0] is the slot, s[1] is the suffix for the Buble image and
        // s[2] is the emotion, so the text starts at index 5. For example, a 45-char line has 40
        // text chars and adds 50*(40/20)=100 to the height.
        BGButton.interactable = false;
        if (x == true)
        {
            yield return new WaitForSeconds(1);
        }
        switch (this.s[0])
        {
            case '1':
                DI1.sprite = Resources.Load<Sprite>("Buble" + this.s[1]);
                D1.GetComponent<RectTransform>().sizeDelta = new Vector2(D1.GetComponent<RectTransform>().sizeDelta.x, D1.GetComponent<RectTransform>().sizeDelta.y + (50 * ((this.s.Length - (5)) / 20)));
                // The slot's animation changes only when the emotion differs from the last one
                // shown there, so an unchanged emotion keeps its loop running.
                if (this.S1E != this.s[2])
                {
                    SpriteChange(this.s);
                    S1E = this.s[2];
                }
                DT1.text = this.s.Substring(5);
                D1.Play("Dialog");
                break;
            case '2':
                
                DI2.sprite = Resources.Load<Sprite>("Buble" + this.s[1]);
                D2.GetComponent<RectTransform>().sizeDelta = new Vector2(D2.GetComponent<RectTransform>().sizeDelta.x, D2.GetComponent<RectTransform>().sizeDelta.y + (50 * ((this.s.Length - (5)) / 20)));
                if (this.S2E != this.s[2])
                {
                    SpriteChange(this.s);
                    S2E = this.s[2];
                }
                DT2.text = this.s.Substring(5);                
                D2.Play("Dialog");
                break;
            case '3':
                // Slot 3 goes through OpponentTalk, so s[1] is not used and DI3 keeps its current
                // image.
                OpponentTalk(this.s.Substring(5));
                if (this.S3E != this.s[2])
                {
                    SpriteChange(this.s);
                    S3E = this.s[2];
                }
                break;
        }
        // After 0.3 s, the next line follows automatically while Re is on; otherwise BGButton is
        // unlocked. Turning Re off in the middle of a line stops this coroutine through
        // RewindClick.
        yield return new WaitForSeconds(0.3f);
        if (Re.isOn == true)
        {
            AutoTuip(false);
        }
        else
        {
            BGButton.interactable = true;
            
        }
    }
}
