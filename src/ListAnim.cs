/*
 * Drives a Spine UI skeleton from a row of five buttons and fades its tint in or out. AnimChange
 * re-enables every button, then disables the chosen one and loops its animation on track 0.
 * SpriteAnim starts a coroutine that steps the colour's alpha over about half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;

public class ListAnim : MonoBehaviour
{
   public SkeletonGraphic Spine;
   public Button b1,b2,b3,b4,b5;
   public AnimationReferenceAsset anim1N, anim1R, anim1S, anim2N, anim2R, anim2S, anim3N, anim3R, anim3S;

   /// <summary>
   /// Values outside 1–5 leave all five buttons enabled and the current animation still playing. A
   /// valid value replaces track 0 with a looping animation at normal speed.
   /// </summary>
   public void AnimChange (int x)
    {
     b1.interactable = true;
     b2.interactable = true;
     b3.interactable = true;
     b4.interactable = true;
     b5.interactable = true;

     switch (x)
        {
          case 1:
           b1.interactable = false;
           Spine.AnimationState.SetAnimation(0, anim1N, true).TimeScale = 1;
          break;
          case 2:
           b2.interactable = false;
           Spine.AnimationState.SetAnimation(0, anim1R, true).TimeScale = 1;
          break;
          case 3:
           b3.interactable = false;
           Spine.AnimationState.SetAnimation(0, anim1S, true).TimeScale = 1;
          break;
          case 4:
           b4.interactable = false;
           Spine.AnimationState.SetAnimation(0, anim2N, true).TimeScale = 1;
          break;
          case 5:
           b5.interactable = false;
           Spine.AnimationState.SetAnimation(0, anim2R, true).TimeScale = 1;
          break;
         }
    }

 public void SpriteAnim(bool m)
   {
    StartCoroutine(SpriteAnimatina(m));
   }
 /// <summary>
 /// Waits 0.05 s before each of 11 steps (fps 0 to 10), so alpha ends at exactly 1 or 0 after about
 /// 0.55 s. For example, fps 4 gives alpha 0.4 when fading in and 0.6 when fading out.
 /// </summary>
 public IEnumerator SpriteAnimatina( bool m)
    {
      for(int fps=0; fps<=10; fps++ )
         {
           yield return new WaitForSeconds (0.05f);
             if(m)
              {
               Spine.GetComponent<ListAnim>().Spine.color = new Color(1f,1f,1f,fps*0.1f);
              }
             else
              {
               Spine.GetComponent<ListAnim>().Spine.color = new Color(1f,1f,1f,1f-fps*0.1f);
              }
         }
        // Only a fade-out removes this component; the GameObject and its skeleton stay.
        if(!m)
        {Destroy(this);}
    }
}
