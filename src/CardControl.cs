/*
 * Drives one card object in a card battle UI. It fills the card's face from a numeric id, shows
 * owned counts from PlayerPrefs, turns on a glow when the card may be played, shows an enlarged
 * copy while the pointer hovers over it, and applies the card's effect when it is played. The
 * gameplay methods reach the shared game state through the EventSystem object found in Start,
 * using its GameControl lists (deck, hand, active effects) and its ParamControl stats, so Start
 * must run before them. Inicialization sets Type.text, and GlowControl and the search effects
 * branch on that text, so a card must be initialised before either is used. CardActive applies
 * instant effects itself and passes timed ones to ActiveCreate, which merges repeats of the same
 * id into one entry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
/// <summary>
/// A MonoBehaviour on each card prefab. Every card, in the deck, in the hand, in the collection or
/// as a hover copy, is an instance of the "Card" resource carrying this component.
/// </summary>
public class CardControl : MonoBehaviour{


/// <summary>
/// Visible is hidden while an enlarged copy stands in for this card. Clone links an original card
/// and its hover copy in both directions. EventSystem is the scene object that holds GameControl
/// and SoundControl.
/// </summary>
public GameObject Visible, EventSystem, Clone, CardCursor;
/// <summary>
/// Only Attack and Invasion cards replace this background. Cards of other types keep the sprite set
/// on the prefab.
/// </summary>
public Image BG;
/// <summary>
/// Overlay that Colection activates when the player owns none of this card. EvEnter copies its
/// active state onto the hover copy.
/// </summary>
public GameObject Close;
public bool OpenClose;
/// <summary>
/// ID is the card's numeric identity. It selects the face text in Inicialization, the glow rules
/// and the effect in CardActive, and it is the id used for timed effects.
/// </summary>
public int DeckColection, ID;
/// <summary>
/// Only ever switched on in this class. Turning it off is left to whatever calls GlowControl.
/// </summary>
public GameObject Glow;
public Image Icon;
public Text Name, Type, Effect, Count;


/// <summary>
/// GameObject.Find returns null if no active object has that name. The gameplay methods below would
/// then fail on their first EventSystem access.
/// </summary>
void Start(){
EventSystem = GameObject.Find("EventSystem");
CardCursor = GameObject.Find("CardCursor");
}


/// <summary>
/// Takes the id as a string and parses it with Convert.ToInt32, which throws on non-numeric text.
/// An id outside 0 to 43 still sets ID but leaves the name, icon, type and effect text unchanged.
/// </summary>
public void Inicialization(string x){
ID = System.Convert.ToInt32(x);
// Each case fixes three things: the display name (which is also the icon key), the type, and the
// rules text. The type string chosen here later drives glow and search logic, so its exact
// spelling matters.
switch(System.Convert.ToInt32(x)){
case 0:
SetIcon("Tonic");
SetType("Boost");
Effect.text ="+1 POWER\n+1 DEXTERITY"; break;

case 1:
SetIcon("Food");
SetType("Boost");
Effect.text ="+1 POWER\n+1 DEFENSE"; break;

case 2:
SetIcon("Jetpack");
SetType("Boost");
Effect.text ="+1 DEXTERITY\n+1 ENERGY"; break;

case 3:
SetIcon("Engineering");
SetType("Boost");
Effect.text ="+1 DEFENSE\n+1 ENERGY"; break;

case 4:
SetIcon("Power");
SetType("Boost");
Effect.text ="+2 POWER"; break;

case 5:
SetIcon("Speed");
SetType("Boost");
Effect.text ="+2 DEXTERITY"; break;

case 6:
SetIcon("Shield");
SetType("Boost");
Effect.text ="+2 DEFENSE"; break;

case 7:
SetIcon("Hack");
SetType("Boost");
Effect.text ="+2 ENERGY"; break;

case 8:
SetIcon("Power Gen");
SetType("Boost");
Effect.text ="Pay 1 ENERGY\n+3 POWER"; break;

case 9:
SetIcon("Speed Gen");
SetType("Boost");
Effect.text ="Pay 1 DEFENSE\n+3 DEXTERITY"; break;

case 10:
SetIcon("Animal Gen");
SetType("Boost");
Effect.text ="Pay 1 DEXTERITY\n+3 DEFENSE"; break;

case 11:
SetIcon("Alien Gen");
SetType("Boost");
Effect.text ="Pay 1 POWER\n+3 ENERGY"; break;

case 12:
SetIcon("Slowing Time");
SetType("Boost");
Effect.text ="+2 ACTIONS"; break;

case 13:
SetIcon("Heal");
SetType("Boost");
Effect.text ="HEAL equal to 2"; break;

case 14:
SetIcon("Regeneration");
SetType("Module");
Effect.text ="For three TURNS\nHEALING by 1"; break;

case 15:
SetIcon("Adrenaline");
SetType("Module");
Effect.text ="For three TURNS\nEach CRITICAL DAMAGE HEAL you for half inflict DAMAGE"; break;

case 16:
SetIcon("Mine");
SetType("Module");
Effect.text ="For three TURNS\nEach CRITICAL DAMAGE inflicts a STUN"; break;

case 17:
SetIcon("Infection");
SetType("Module");
Effect.text ="For three TURNS\nEach CRITICAL DAMAGE inflicts a POISON equal to 3"; break;

case 18:
SetIcon("Lightning");
SetType("Module");
Effect.text ="For three TURNS\nYour attacks deal DIRECT DAMAGE and equal to ENERGY"; break;

case 19:
SetIcon("Fix");
SetType("Module");
Effect.text ="For three TURNS\nDouble HEALING received"; break;

case 20:
SetIcon("Electrical Armour");
SetType("Module");
Effect.text ="For three TURNS\nEnemy takes DIRECT DAMAGE a half of the DAMAGE you taking"; break;

case 21:
SetIcon("Clone");
SetType("Module");
Effect.text ="For three TURNS\nCRITICAL DAMAGE protection"; break;

case 22:
SetIcon("Invisible");
SetType("Module");
Effect.text ="For three TURNS\nYour attacks cannot be DODGED"; break;

case 23:
SetIcon("Blaster");
SetType("Attack");
Effect.text ="Pay 1 ENERGY\nDIRECT DAMAGE equal to one and a half ENERGY"; break;

case 24:
SetIcon("Shot");
SetType("Attack");
Effect.text ="Pay 1 ENERGY\nInflicts STUN"; break;

case 25:
SetIcon("Poison Knife");
SetType("Attack");
Effect.text ="Pay 1 ENERGY\nInflicts POISON equal to triple ENERGY"; break;

case 26:
SetIcon("Annihilator");
SetType("Attack");
Effect.text ="Pay 1 ENERGY\nDIRECT DAMAGE equal to ENERGY\nDestroy active MODULEs"; break;

case 27:
SetIcon("Absorber");
SetType("Attack");
Effect.text ="Pay 1 ENERGY\nDIRECT DAMAGE and HEALING equal to ENERGY"; break;

case 28:
SetIcon("Dizziness");
SetType("Attack");
Effect.text ="Pay 1 ENERGY\nReduce DEFENSE and ENERGY of enemy by the amount of ENERGY"; break;

case 29:
SetIcon("To Blind");
SetType("Attack");
Effect.text ="Pay 1 ENERGY\nReduce POWER and DEXTERITY of enemy by the amount of ENERGY"; break;

case 30:
SetIcon("Planet Destruction");
SetType("Invasion");
Effect.text ="Destroy all active MODULEs and INVASIONs"; break;

case 31:
SetIcon("Mass Attack");
SetType("Invasion");
Effect.text ="For one TURNS\nYou and enemy take double BATTLE DAMAGE"; break;

case 32:
SetIcon("Radar");
SetType("Invasion");
Effect.text ="For one TURNS\nYou and enemy take double DIRECT DAMAGE"; break;

case 33:
SetIcon("Swarm");
SetType("Invasion");
Effect.text ="For three TURNS\nHEAL deals DIRECT DAMAGE and POISON restores health"; break;

case 34:
SetIcon("Visionary");
SetType("Invasion");
Effect.text ="Players' current health is swapped"; break;

case 35:
SetIcon("Swap POW-DEX");
SetType("Invasion");
Effect.text ="All players swap their POWER and DEXTERITY"; break;

case 36:
SetIcon("Swap DEF-ENE");
SetType("Invasion");
Effect.text ="All players swap their DEFENSE and ENERGY"; break;

case 37:
SetIcon("Upgrade");
SetType("Search");
Effect.text ="Draw 2 BOOST cards"; break;

case 38:
SetIcon("Machines Module");
SetType("Search");
Effect.text ="Draw 2 MODULE cards"; break;

case 39:
SetIcon("Target Designation");
SetType("Search");
Effect.text ="Draw 2 ATTACK cards"; break;

case 40:
SetIcon("Spread Signal");
SetType("Search");
Effect.text ="Draw 2 INVASION cards"; break;

case 41:
SetIcon("Search Robot");
SetType("Search");
Effect.text ="Draw 2 SEARCH cards"; break;

case 42:
SetIcon("New Card");
SetType("Search");
Effect.text ="Draw 2 random cards"; break;

case 43:
SetIcon("Reload Hand");
SetType("Search");
Effect.text ="Return all cards to the deck and DRAW the same"; break;

}
}


/// <summary>
/// Name.text and the icon path share the same string. For example, "Tonic" loads
/// "Illustration/0Tonic". Resources.Load returns null when no sprite exists at that path, which
/// leaves Icon without a sprite.
/// </summary>
public void SetIcon(string s){
Name.text = s;
Icon.sprite = Resources.Load<Sprite>("Illustration/0" + s);
}


/// <summary>
/// Stores the type as visible text. GlowControl and the search cards compare against it, so
/// Type.text acts as the card's type field.
/// </summary>
public void SetType(string s){
Type.text = s;
// Boost, Module and Search fall through with no match and keep the prefab background.
switch(s){
case "Attack":
BG.sprite = Resources.Load<Sprite>("Yellow"); break;
case "Invasion":
BG.sprite = Resources.Load<Sprite>("Red"); break;
}
}


/// <summary>
/// x is the card id used in the PlayerPrefs key, so id 5 reads "C5". A missing key reads as 0 in
/// the same way as a stored zero, and either shows the Close overlay. Count.text is left untouched
/// in that case.
/// </summary>
public void Colection(int x){
if(PlayerPrefs.GetInt("C"+x.ToString()) == 0){
Close.SetActive(true);
}
else{
Count.text = PlayerPrefs.GetInt("C"+x.ToString()).ToString();
}
}


/// <summary>
/// Decides whether to turn on this card's glow. It never turns it off. o splits Boost, Attack and
/// Search cards into two rule sets: with o false, Boost and Search need their condition met and
/// Attack never glows; with o true, Boost and Search always glow and Attack needs energy.
/// </summary>
public void GlowControl(bool o){
// No card glows once either HP slider has reached zero.
if(EventSystem.GetComponent<GameControl>().HPP.value==0||EventSystem.GetComponent<GameControl>().HPO.value==0)return;
// In the Menu scene, every card glows through the final else without checking actions or stats.
if(SceneManager.GetActiveScene().name != "Menu"){
// No glow when the Action counter is at zero.
if(EventSystem.GetComponent<GameControl>().Action.GetComponent<ParamControl>().N == 0)return;
switch(Type.text){
case "Boost":
if(!o){
switch(ID){
case 8:
// The four generator cards glow only if the stat they pay from is above zero. For example, Power
// Gen (8) needs player energy of at least 1.
if(EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().N > 0){
Glow.SetActive(true);
}
break;
case 9:
if(EventSystem.GetComponent<GameControl>().PDef.GetComponent<ParamControl>().N > 0){
Glow.SetActive(true);
}
break;
case 10:
if(EventSystem.GetComponent<GameControl>().PDex.GetComponent<ParamControl>().N > 0){
Glow.SetActive(true);
}
break;
case 11:
if(EventSystem.GetComponent<GameControl>().PPow.GetComponent<ParamControl>().N > 0){
Glow.SetActive(true);
}
break;
case 13:
// Heal glows only while player HP is below its maximum.
if(EventSystem.GetComponent<GameControl>().HPP.value < EventSystem.GetComponent<GameControl>().HPP.maxValue){
Glow.SetActive(true);
}
break;
default:
Glow.SetActive(true); break;
}
}
else{
Glow.SetActive(true);
}
break;
case "Attack":
// Attack cards glow only when o is true and player energy is above zero, which pays their 1 ENERGY
// cost.
if(o && EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().N > 0){
Glow.SetActive(true);
}
break;
case "Search":
if(!o){
switch(ID){
case 37:
// Cards 37 to 41 glow if the player's deck holds at least one card whose type text matches what
// they draw. The loop returns on the first match.
for(int i=0; i<EventSystem.GetComponent<GameControl>().DeckPlayer.Count; i++){
if(EventSystem.GetComponent<GameControl>().DeckPlayer[i].GetComponent<CardControl>().Type.text=="Boost"){
Glow.SetActive(true);
return;
}
}
break;
case 38:
for(int i=0; i<EventSystem.GetComponent<GameControl>().DeckPlayer.Count; i++){
if(EventSystem.GetComponent<GameControl>().DeckPlayer[i].GetComponent<CardControl>().Type.text=="Module"){
Glow.SetActive(true);
return;
}
}
break;
case 39:
for(int i=0; i<EventSystem.GetComponent<GameControl>().DeckPlayer.Count; i++){
if(EventSystem.GetComponent<GameControl>().DeckPlayer[i].GetComponent<CardControl>().Type.text=="Attack"){
Glow.SetActive(true);
return;
}
}
break;
case 40:
for(int i=0; i<EventSystem.GetComponent<GameControl>().DeckPlayer.Count; i++){
if(EventSystem.GetComponent<GameControl>().DeckPlayer[i].GetComponent<CardControl>().Type.text=="Invasion"){
Glow.SetActive(true);
return;
}
}
break;
case 41:
for(int i=0; i<EventSystem.GetComponent<GameControl>().DeckPlayer.Count; i++){
if(EventSystem.GetComponent<GameControl>().DeckPlayer[i].GetComponent<CardControl>().Type.text=="Search"){
Glow.SetActive(true);
return;
}
}
break;
case 42:
// New Card needs at least one card left in the deck.
if(EventSystem.GetComponent<GameControl>().DeckPlayer.Count > 0){
Glow.SetActive(true);
}
break;
case 43:
// Reload Hand needs more than one card in hand.
if(EventSystem.GetComponent<GameControl>().HandPlayer.Count > 1){
Glow.SetActive(true);
}
break;
}
}
else{
Glow.SetActive(true);
}
break;
// Module and Invasion cards glow whenever the action and HP checks above have passed.
case "Module":
case "Invasion":
Glow.SetActive(true);
break;
}
}
else{
Glow.SetActive(true);
}
}


/// <summary>
/// Pointer-enter handler. A card below 0.9 scale is treated as a small original. It is hidden and
/// replaced on screen by a full-size copy under CardCursor.
/// </summary>
public void EvEnter(){
// The copy is set to scale 1, so this check stops the copy from spawning another copy of itself.
if(GetComponent<RectTransform>().localScale.x < 0.9){
Visible.SetActive(false);
// A new "Card" prefab is built and filled in, because copying from this card directly would not
// carry over text set at runtime.
Clone = Instantiate(Resources.Load<GameObject>("Card"));
Clone.transform.SetParent(CardCursor.transform, false);
Clone.transform.position = transform.position;
Clone.transform.localScale = new Vector3(1, 1, 1);
Clone.GetComponent<CardControl>().Inicialization(ID.ToString());
// Count is copied after Inicialization because Inicialization does not set Count.
Clone.GetComponent<CardControl>().Count.text = Count.text;
Clone.GetComponent<CardControl>().DeckColection = DeckColection;
Clone.GetComponent<CardControl>().Close.SetActive(Close.activeSelf);
// The copy's Clone field points back at this original so EvExit can restore it.
Clone.GetComponent<CardControl>().Clone = gameObject;
}
}

/// <summary>
/// Pointer-exit handler for the enlarged copy. It restores the original's visibility, breaks the
/// back link and destroys the copy.
/// </summary>
public void EvExit(){
// The scale check limits this to copies. The drag check keeps the copy alive while DragAndDrop is
// moving it.
if(GetComponent<RectTransform>().localScale.x > 0.9 && GetComponent<DragAndDrop>().drag == false){
Clone.GetComponent<CardControl>().Visible.SetActive(true);
Clone.GetComponent<CardControl>().Clone = null;
Destroy(gameObject);
}
}


/// <summary>
/// Applies the card's effect and plays the activation sound. Cards 0 to 11 and 23 to 32 use one of
/// two mirrored switches on b: with b false they raise player (P) stats and lower opponent (O)
/// stats, and b true swaps the sides. Search cards 37 to 43 run only when b is false. The final
/// switch handles the cards whose effect takes b as a parameter.
/// </summary>
public void CardActive(bool b=false){
// The sound plays for every call, including ids that have no effect case.
EventSystem.GetComponent<SoundControl>().ASE.PlayOneShot(EventSystem.GetComponent<SoundControl>().ZACTIVE);
if(!b){
switch(ID){


case 0://TONIC
EventSystem.GetComponent<GameControl>().PPow.GetComponent<ParamControl>().Change(1);
EventSystem.GetComponent<GameControl>().PDex.GetComponent<ParamControl>().Change(1);
break;

case 1://FOOD
EventSystem.GetComponent<GameControl>().PPow.GetComponent<ParamControl>().Change(1);
EventSystem.GetComponent<GameControl>().PDef.GetComponent<ParamControl>().Change(1);
break;

case 2://JETPACK
EventSystem.GetComponent<GameControl>().PDex.GetComponent<ParamControl>().Change(1);
EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(1);
break;

case 3://ENGINEERING
EventSystem.GetComponent<GameControl>().PDef.GetComponent<ParamControl>().Change(1);
EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(1);
break;

case 4://POWER
EventSystem.GetComponent<GameControl>().PPow.GetComponent<ParamControl>().Change(2);
break;

case 5://SPEED
EventSystem.GetComponent<GameControl>().PDex.GetComponent<ParamControl>().Change(2);
break;

case 6://SHIELD
EventSystem.GetComponent<GameControl>().PDef.GetComponent<ParamControl>().Change(2);
break;

case 7://HACK
EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(2);
break;

// The generator cards pay 1 from one stat and add 3 to another. No minimum is checked here.
case 8://POWER GEN
EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(-1);
EventSystem.GetComponent<GameControl>().PPow.GetComponent<ParamControl>().Change(3);
break;

case 9://SPEED GEN
EventSystem.GetComponent<GameControl>().PDef.GetComponent<ParamControl>().Change(-1);
EventSystem.GetComponent<GameControl>().PDex.GetComponent<ParamControl>().Change(3);
break;

case 10://ANIMAL GEN
EventSystem.GetComponent<GameControl>().PDex.GetComponent<ParamControl>().Change(-1);
EventSystem.GetComponent<GameControl>().PDef.GetComponent<ParamControl>().Change(3);
break;

case 11://ALIEN GEN
EventSystem.GetComponent<GameControl>().PPow.GetComponent<ParamControl>().Change(-1);
EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(3);
break;

case 23://BLASTER
// Damage is read from energy before the 1 ENERGY cost is paid. With energy 4, DirectDamage gets 6f
// and energy then drops to 3. The other paid attacks follow the same order.
EventSystem.GetComponent<GameControl>().DirectDamage(b, EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().N * 1.5f);
EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(-1);
break;

case 24://SHOT
// The explicit id 44 replaces this card's ID as the timed-effect id. It is added for 1 turn to the
// list selected by true.
ActiveCreate(true,1,44);
EventSystem.GetComponent<SoundControl>().SpecialAttack();
EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(-1);
break;

case 25://POISON KNIFE
// The turns value is three times current energy. With energy 4 this is 12, and energy then drops
// to 3. 45 is used as the effect id.
ActiveCreate(true,EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().N*3,45);
EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(-1);
break;

case 26://ANNIHILATOR
EventSystem.GetComponent<GameControl>().DirectDamage(b, EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().N);
// The loop walks backwards so that RemoveAt does not shift an unvisited entry into the current
// index. Only entries whose ActiveControl.Type is "Module" are removed.
for(int i=EventSystem.GetComponent<GameControl>().ListActiveOpponent.Count-1; i>=0; i--){
if(EventSystem.GetComponent<GameControl>().ListActiveOpponent[i].GetComponent<ActiveControl>().Type == "Module"){
Destroy(EventSystem.GetComponent<GameControl>().ListActiveOpponent[i]);
EventSystem.GetComponent<GameControl>().ListActiveOpponent.RemoveAt(i);
}
}
EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(-1);
break;

case 27://ABSORBER
EventSystem.GetComponent<GameControl>().DirectDamage(b, EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().N);
// Damage and heal both use the same energy value, read before the cost is paid. The flag is passed
// to Heal inverted from the one passed to DirectDamage.
EventSystem.GetComponent<GameControl>().Heal(!b, EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().N);
EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(-1);
break;

case 28://DIZZINESS
// Both opponent stats drop by the player's full energy before the player pays 1. With energy 3,
// DEFENSE and ENERGY each fall by 3.
EventSystem.GetComponent<GameControl>().ODef.GetComponent<ParamControl>().Change(-EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().N);
EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().Change(-EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().N);
EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(-1);
break;

case 29://TO BLIND
EventSystem.GetComponent<GameControl>().OPow.GetComponent<ParamControl>().Change(-EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().N);
EventSystem.GetComponent<GameControl>().ODex.GetComponent<ParamControl>().Change(-EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().N);
EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(-1);
break;

// Adds a 1-turn entry with this card's ID to both lists. Passing 0 as the id makes ActiveCreate
// use ID.
case 31://MASS ATTACK
ActiveCreate(true,1,0);
ActiveCreate(false,1,0);
break;

case 32://RADAR
ActiveCreate(true,1,0);
ActiveCreate(false,1,0);
break;

case 37://UPGRADE
int n1=2;
// Moves up to two Boost cards from the deck into the hand, in deck order. For deck [Attack, Boost,
// Boost, Boost], indices 1 and 2 are taken. If fewer matches exist, fewer cards are drawn.
for(int i=0; i<EventSystem.GetComponent<GameControl>().DeckPlayer.Count; i++){
if(n1==0)break;
if(EventSystem.GetComponent<GameControl>().DeckPlayer[i].GetComponent<CardControl>().Type.text=="Boost"){
// The hand card is a new instance initialised with the deck card's id, parented under Hand and
// animated. The deck object itself is destroyed rather than moved.
EventSystem.GetComponent<GameControl>().HandPlayer.Add(Instantiate(Resources.Load<GameObject>("Card")));
EventSystem.GetComponent<GameControl>().HandPlayer[EventSystem.GetComponent<GameControl>().HandPlayer.Count-1].GetComponent<CardControl>().Inicialization(EventSystem.GetComponent<GameControl>().DeckPlayer[i].GetComponent<CardControl>().ID.ToString());
EventSystem.GetComponent<GameControl>().HandPlayer[EventSystem.GetComponent<GameControl>().HandPlayer.Count-1].transform.SetParent(EventSystem.GetComponent<GameControl>().Hand.transform, false);
EventSystem.GetComponent<GameControl>().HandPlayer[EventSystem.GetComponent<GameControl>().HandPlayer.Count-1].GetComponent<Animation>().Play("CardCreate");
Destroy(EventSystem.GetComponent<GameControl>().DeckPlayer[i]);
EventSystem.GetComponent<GameControl>().DeckPlayer.RemoveAt(i);
// After RemoveAt the next card sits at index i. Stepping i back keeps the loop from skipping it.
i--;
n1--;
}
}
break;

case 38://MACHINES MODULE
int n2=2;
for(int i=0; i<EventSystem.GetComponent<GameControl>().DeckPlayer.Count; i++){
if(n2==0)break;
if(EventSystem.GetComponent<GameControl>().DeckPlayer[i].GetComponent<CardControl>().Type.text=="Module"){
EventSystem.GetComponent<GameControl>().HandPlayer.Add(Instantiate(Resources.Load<GameObject>("Card")));
EventSystem.GetComponent<GameControl>().HandPlayer[EventSystem.GetComponent<GameControl>().HandPlayer.Count-1].GetComponent<CardControl>().Inicialization(EventSystem.GetComponent<GameControl>().DeckPlayer[i].GetComponent<CardControl>().ID.ToString());
EventSystem.GetComponent<GameControl>().HandPlayer[EventSystem.GetComponent<GameControl>().HandPlayer.Count-1].transform.SetParent(EventSystem.GetComponent<GameControl>().Hand.transform, false);
EventSystem.GetComponent<GameControl>().HandPlayer[EventSystem.GetComponent<GameControl>().HandPlayer.Count-1].GetComponent<Animation>().Play("CardCreate");
Destroy(EventSystem.GetComponent<GameControl>().DeckPlayer[i]);
EventSystem.GetComponent<GameControl>().DeckPlayer.RemoveAt(i);
i--;
n2--;
}
}
break;

case 39://TARGET DESIGNATION
int n3=2;
for(int i=0; i<EventSystem.GetComponent<GameControl>().DeckPlayer.Count; i++){
if(n3==0)break;
if(EventSystem.GetComponent<GameControl>().DeckPlayer[i].GetComponent<CardControl>().Type.text=="Attack"){
EventSystem.GetComponent<GameControl>().HandPlayer.Add(Instantiate(Resources.Load<GameObject>("Card")));
EventSystem.GetComponent<GameControl>().HandPlayer[EventSystem.GetComponent<GameControl>().HandPlayer.Count-1].GetComponent<CardControl>().Inicialization(EventSystem.GetComponent<GameControl>().DeckPlayer[i].GetComponent<CardControl>().ID.ToString());
EventSystem.GetComponent<GameControl>().HandPlayer[EventSystem.GetComponent<GameControl>().HandPlayer.Count-1].transform.SetParent(EventSystem.GetComponent<GameControl>().Hand.transform, false);
EventSystem.GetComponent<GameControl>().HandPlayer[EventSystem.GetComponent<GameControl>().HandPlayer.Count-1].GetComponent<Animation>().Play("CardCreate");
Destroy(EventSystem.GetComponent<GameControl>().DeckPlayer[i]);
EventSystem.GetComponent<GameControl>().DeckPlayer.RemoveAt(i);
i--;
n3--;
}
}
break;

case 40://SPREAD SIGNAL
int n4=2;
for(int i=0; i<EventSystem.GetComponent<GameControl>().DeckPlayer.Count; i++){
if(n4==0)break;
if(EventSystem.GetComponent<GameControl>().DeckPlayer[i].GetComponent<CardControl>().Type.text=="Invasion"){
EventSystem.GetComponent<GameControl>().HandPlayer.Add(Instantiate(Resources.Load<GameObject>("Card")));
EventSystem.GetComponent<GameControl>().HandPlayer[EventSystem.GetComponent<GameControl>().HandPlayer.Count-1].GetComponent<CardControl>().Inicialization(EventSystem.GetComponent<GameControl>().DeckPlayer[i].GetComponent<CardControl>().ID.ToString());
EventSystem.GetComponent<GameControl>().HandPlayer[EventSystem.GetComponent<GameControl>().HandPlayer.Count-1].transform.SetParent(EventSystem.GetComponent<GameControl>().Hand.transform, false);
EventSystem.GetComponent<GameControl>().HandPlayer[EventSystem.GetComponent<GameControl>().HandPlayer.Count-1].GetComponent<Animation>().Play("CardCreate");
Destroy(EventSystem.GetComponent<GameControl>().DeckPlayer[i]);
EventSystem.GetComponent<GameControl>().DeckPlayer.RemoveAt(i);
i--;
n4--;
}
}
break;

case 41://SEARCH ROBOT
int n5=2;
for(int i=0; i<EventSystem.GetComponent<GameControl>().DeckPlayer.Count; i++){
if(n5==0)break;
if(EventSystem.GetComponent<GameControl>().DeckPlayer[i].GetComponent<CardControl>().Type.text=="Search"){
EventSystem.GetComponent<GameControl>().HandPlayer.Add(Instantiate(Resources.Load<GameObject>("Card")));
EventSystem.GetComponent<GameControl>().HandPlayer[EventSystem.GetComponent<GameControl>().HandPlayer.Count-1].GetComponent<CardControl>().Inicialization(EventSystem.GetComponent<GameControl>().DeckPlayer[i].GetComponent<CardControl>().ID.ToString());
EventSystem.GetComponent<GameControl>().HandPlayer[EventSystem.GetComponent<GameControl>().HandPlayer.Count-1].transform.SetParent(EventSystem.GetComponent<GameControl>().Hand.transform, false);
EventSystem.GetComponent<GameControl>().HandPlayer[EventSystem.GetComponent<GameControl>().HandPlayer.Count-1].GetComponent<Animation>().Play("CardCreate");
Destroy(EventSystem.GetComponent<GameControl>().DeckPlayer[i]);
EventSystem.GetComponent<GameControl>().DeckPlayer.RemoveAt(i);
i--;
n5--;
}
}
break;

case 42://NEW CARD
EventSystem.GetComponent<GameControl>().Draw(2);
break;

case 43://RELOAD HAND
// n counts the returned cards, so the hand is refilled with exactly that many.
int n=0;
for(int i=EventSystem.GetComponent<GameControl>().HandPlayer.Count-1; i>=0; i--){
// Cards with ID 43 stay in hand and are not counted. With five cards in hand including one Reload
// Hand, four go back and Draw(4) runs.
if(EventSystem.GetComponent<GameControl>().HandPlayer[i].GetComponent<CardControl>().ID == 43)continue;
n++;
EventSystem.GetComponent<GameControl>().DeckPlayer.Add(Instantiate(Resources.Load<GameObject>("Card")));
EventSystem.GetComponent<GameControl>().DeckPlayer[EventSystem.GetComponent<GameControl>().DeckPlayer.Count-1].transform.SetParent(EventSystem.GetComponent<GameControl>().DeckP.transform, false);
EventSystem.GetComponent<GameControl>().DeckPlayer[EventSystem.GetComponent<GameControl>().DeckPlayer.Count-1].GetComponent<CardControl>().Inicialization(EventSystem.GetComponent<GameControl>().HandPlayer[i].GetComponent<CardControl>().ID.ToString());
Destroy(EventSystem.GetComponent<GameControl>().HandPlayer[i]);
EventSystem.GetComponent<GameControl>().HandPlayer.RemoveAt(i);
}
// The draw happens after all returned cards are in the deck, so Draw can pick returned cards
// again.
EventSystem.GetComponent<GameControl>().Draw(n);
break;

}
}
else{
// The mirror of the switch above. It reads and pays from opponent (O) stats and targets player (P)
// stats.
switch(ID){

case 0://TONIC
EventSystem.GetComponent<GameControl>().OPow.GetComponent<ParamControl>().Change(1);
EventSystem.GetComponent<GameControl>().ODex.GetComponent<ParamControl>().Change(1);
break;

case 1://FOOD
EventSystem.GetComponent<GameControl>().OPow.GetComponent<ParamControl>().Change(1);
EventSystem.GetComponent<GameControl>().ODef.GetComponent<ParamControl>().Change(1);
break;

case 2://JETPACK
EventSystem.GetComponent<GameControl>().ODex.GetComponent<ParamControl>().Change(1);
EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().Change(1);
break;

case 3://ENGINEERING
EventSystem.GetComponent<GameControl>().ODef.GetComponent<ParamControl>().Change(1);
EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().Change(1);
break;

case 4://POWER
EventSystem.GetComponent<GameControl>().OPow.GetComponent<ParamControl>().Change(2);
break;

case 5://SPEED
EventSystem.GetComponent<GameControl>().ODex.GetComponent<ParamControl>().Change(2);
break;

case 6://SHIELD
EventSystem.GetComponent<GameControl>().ODef.GetComponent<ParamControl>().Change(2);
break;

case 7://HACK
EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().Change(2);
break;

case 8://POWER GEN
EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().Change(-1);
EventSystem.GetComponent<GameControl>().OPow.GetComponent<ParamControl>().Change(3);
break;

case 9://SPEED GEN
EventSystem.GetComponent<GameControl>().ODef.GetComponent<ParamControl>().Change(-1);
EventSystem.GetComponent<GameControl>().ODex.GetComponent<ParamControl>().Change(3);
break;

case 10://ANIMAL GEN
EventSystem.GetComponent<GameControl>().ODex.GetComponent<ParamControl>().Change(-1);
EventSystem.GetComponent<GameControl>().ODef.GetComponent<ParamControl>().Change(3);
break;

case 11://ALIEN GEN
EventSystem.GetComponent<GameControl>().OPow.GetComponent<ParamControl>().Change(-1);
EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().Change(3);
break;

case 23://BLASTER
EventSystem.GetComponent<GameControl>().DirectDamage(b, EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N * 1.5f);
EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().Change(-1);
break;

case 24://SHOT
EventSystem.GetComponent<SoundControl>().SpecialAttack();
ActiveCreate(false,1,44);
EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().Change(-1);
break;

case 25://POISON KNIFE
ActiveCreate(false,EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N*3,45);
EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().Change(-1);
break;

case 26://ANNIHILATOR
EventSystem.GetComponent<GameControl>().DirectDamage(b, EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N);
for(int i=EventSystem.GetComponent<GameControl>().ListActivePlayer.Count-1; i>=0; i--){
if(EventSystem.GetComponent<GameControl>().ListActivePlayer[i].GetComponent<ActiveControl>().Type == "Module"){
Destroy(EventSystem.GetComponent<GameControl>().ListActivePlayer[i]);
EventSystem.GetComponent<GameControl>().ListActivePlayer.RemoveAt(i);
}
}
EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().Change(-1);
break;

case 27://ABSORBER
EventSystem.GetComponent<GameControl>().DirectDamage(b, EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N);
EventSystem.GetComponent<GameControl>().Heal(!b, EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N);
EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().Change(-1);
break;

case 28://DIZZINESS
EventSystem.GetComponent<GameControl>().PDef.GetComponent<ParamControl>().Change(-EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N);
EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(-EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N);
EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().Change(-1);
break;

case 29://TO BLIND
EventSystem.GetComponent<GameControl>().PPow.GetComponent<ParamControl>().Change(-EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N);
EventSystem.GetComponent<GameControl>().PDex.GetComponent<ParamControl>().Change(-EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N);
EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().Change(-1);
break;

case 31://MASS ATTACK
// Unlike the b false branch, the list selected by true receives 2 turns here while the other
// receives 1.
ActiveCreate(true,2,0);
ActiveCreate(false,1,0);
break;

case 32://RADAR
ActiveCreate(true,2,0);
ActiveCreate(false,1,0);
break;

}
}
// Runs for both values of b. Each effect here receives b or !b and so picks its side by itself.
switch(ID){

case 12://SLOWING TIME
EventSystem.GetComponent<GameControl>().Action.GetComponent<ParamControl>().Change(2);
break;

case 13://HEAL
// Heals 2, with the flag passed inverted.
EventSystem.GetComponent<GameControl>().Heal(!b,2);
break;

case 14://REGENERATION
// Module cards add a 3-turn entry under this card's ID. The same module played again extends the
// existing entry instead of adding a second one.
ActiveCreate(b,3);
break;

case 15://ADRENALINE
ActiveCreate(b,3);
break;

case 16://MINE
ActiveCreate(b,3);
break;

case 17://INFECTION
ActiveCreate(b,3);
break;

case 18://LIGHTNING
ActiveCreate(b,3);
break;

case 19://FIX
ActiveCreate(b,3);
break;

case 20://ELECTRICAL ARMOUR
ActiveCreate(b,3);
break;

case 21://CLONE
ActiveCreate(b,3);
break;

case 22://INVISIBLE
ActiveCreate(b,3);
break;

case 30://PLANET DESTRUCTION
// GameControl's ClearActive handles the removal of active effects.
EventSystem.GetComponent<GameControl>().ClearActive();
break;

case 33://SWARM
// Adds 3 turns to both lists under this card's ID.
ActiveCreate(true,3,0);
ActiveCreate(false,3,0);
break;

case 34://VISIONARY
// Swaps the two HP slider values through a temporary, so each side takes the other's current
// health.
float f = EventSystem.GetComponent<GameControl>().HPP.value;
EventSystem.GetComponent<GameControl>().HPP.value = EventSystem.GetComponent<GameControl>().HPO.value;
EventSystem.GetComponent<GameControl>().HPO.value = f;
break;

case 35://SWAP POW-DEX
// The old POWER is saved in a before POWER is overwritten, because DEXTERITY needs it afterwards.
// The swap relies on Change(-5) emptying a stat before the other value is added. DEXTERITY is
// still unchanged when POWER reads it.
int a = EventSystem.GetComponent<GameControl>().PPow.GetComponent<ParamControl>().N;
EventSystem.GetComponent<GameControl>().PPow.GetComponent<ParamControl>().Change(-5);
EventSystem.GetComponent<GameControl>().PPow.GetComponent<ParamControl>().Change(EventSystem.GetComponent<GameControl>().PDex.GetComponent<ParamControl>().N);
EventSystem.GetComponent<GameControl>().PDex.GetComponent<ParamControl>().Change(-5);
EventSystem.GetComponent<GameControl>().PDex.GetComponent<ParamControl>().Change(a);
// a is reused for the opponent's POWER, and the same steps then run on the O stats.
a = EventSystem.GetComponent<GameControl>().OPow.GetComponent<ParamControl>().N;
EventSystem.GetComponent<GameControl>().OPow.GetComponent<ParamControl>().Change(-5);
EventSystem.GetComponent<GameControl>().OPow.GetComponent<ParamControl>().Change(EventSystem.GetComponent<GameControl>().ODex.GetComponent<ParamControl>().N);
EventSystem.GetComponent<GameControl>().ODex.GetComponent<ParamControl>().Change(-5);
EventSystem.GetComponent<GameControl>().ODex.GetComponent<ParamControl>().Change(a);
break;

case 36://SWAP DEF-ENE
// Same pattern as the POWER and DEXTERITY swap. d holds the old DEFENSE until ENERGY receives it.
int d = EventSystem.GetComponent<GameControl>().PDef.GetComponent<ParamControl>().N;
EventSystem.GetComponent<GameControl>().PDef.GetComponent<ParamControl>().Change(-5);
EventSystem.GetComponent<GameControl>().PDef.GetComponent<ParamControl>().Change(EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().N);
EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(-5);
EventSystem.GetComponent<GameControl>().PEne.GetComponent<ParamControl>().Change(d);
d = EventSystem.GetComponent<GameControl>().ODef.GetComponent<ParamControl>().N;
EventSystem.GetComponent<GameControl>().ODef.GetComponent<ParamControl>().Change(-5);
EventSystem.GetComponent<GameControl>().ODef.GetComponent<ParamControl>().Change(EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().N);
EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().Change(-5);
EventSystem.GetComponent<GameControl>().OEne.GetComponent<ParamControl>().Change(d);
break;

}
}


/// <summary>
/// Adds p turns of a timed effect. o true targets ListActiveOpponent and o false targets
/// ListActivePlayer. An existing entry with the same id is extended; otherwise a new "Active"
/// prefab is created, initialised with id and p, and parented under ActiveOpponent or ActivePlayer.
/// </summary>
public void ActiveCreate(bool o=false, int p=3, int id=0){
// id 0 stands for "use this card's ID". An explicit effect id of 0 therefore cannot be passed.
if(id==0)id=ID;
switch(o){
case true:
bool c;
c=false;
// Only the first entry with a matching id is extended, and the search stops there.
for(int i=0; i<EventSystem.GetComponent<GameControl>().ListActiveOpponent.Count; i++){
if(EventSystem.GetComponent<GameControl>().ListActiveOpponent[i].GetComponent<ActiveControl>().ID == id){
// T grows by p and Inf is refreshed from it. For example, an entry at T=1 receiving p=3 shows 4.
EventSystem.GetComponent<GameControl>().ListActiveOpponent[i].GetComponent<ActiveControl>().T = EventSystem.GetComponent<GameControl>().ListActiveOpponent[i].GetComponent<ActiveControl>().T + p;
EventSystem.GetComponent<GameControl>().ListActiveOpponent[i].GetComponent<ActiveControl>().Inf.text = EventSystem.GetComponent<GameControl>().ListActiveOpponent[i].GetComponent<ActiveControl>().T.ToString();
c=true;
break;
}
}
// The new entry is added to the list before it is initialised and parented, so it sits at index
// Count-1.
if(c == false){
EventSystem.GetComponent<GameControl>().ListActiveOpponent.Add(Instantiate(Resources.Load<GameObject>("Active")));
EventSystem.GetComponent<GameControl>().ListActiveOpponent[EventSystem.GetComponent<GameControl>().ListActiveOpponent.Count-1].GetComponent<ActiveControl>().Inicialization(id.ToString(),p);
EventSystem.GetComponent<GameControl>().ListActiveOpponent[EventSystem.GetComponent<GameControl>().ListActiveOpponent.Count-1].transform.SetParent(EventSystem.GetComponent<GameControl>().ActiveOpponent.transform, false);
}
break;
// The same merge-or-create steps, applied to the player's list and the ActivePlayer parent.
case false:
c=false;
for(int i=0; i<EventSystem.GetComponent<GameControl>().ListActivePlayer.Count; i++){
if(EventSystem.GetComponent<GameControl>().ListActivePlayer[i].GetComponent<ActiveControl>().ID == id){
EventSystem.GetComponent<GameControl>().ListActivePlayer[i].GetComponent<ActiveControl>().T = EventSystem.GetComponent<GameControl>().ListActivePlayer[i].GetComponent<ActiveControl>().T + p;
EventSystem.GetComponent<GameControl>().ListActivePlayer[i].GetComponent<ActiveControl>().Inf.text = EventSystem.GetComponent<GameControl>().ListActivePlayer[i].GetComponent<ActiveControl>().T.ToString();
c=true;
break;
}
}
if(c==false){
EventSystem.GetComponent<GameControl>().ListActivePlayer.Add(Instantiate(Resources.Load<GameObject>("Active")));
EventSystem.GetComponent<GameControl>().ListActivePlayer[EventSystem.GetComponent<GameControl>().ListActivePlayer.Count-1].GetComponent<ActiveControl>().Inicialization(id.ToString(),p);
EventSystem.GetComponent<GameControl>().ListActivePlayer[EventSystem.GetComponent<GameControl>().ListActivePlayer.Count-1].transform.SetParent(EventSystem.GetComponent<GameControl>().ActivePlayer.transform, false);
}
break;
}
}


}
