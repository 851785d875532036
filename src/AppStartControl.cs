/*
 * Prepares the app's local data when the start scene's component starts, before the rest of the
 * app uses it. On a first run, detected by avatar 0 being missing, it creates five avatar records
 * and five tutorial tasks built by newTask; it then switches to the ChangeAvatar scene when no
 * avatar is active. On each start it then calls setLootDatabase, which fills the loot table only
 * when it is empty, and then lootDatabaseTypoPatch, which reads loot 71 and so has to run after
 * the seeding. Last, it stores the screen size in VariablesPassing and, if weekday reminders are
 * on, asks the Android activity to set its repeating alarm.
 */
using UnityEngine;
using System;
using EpicWin;

/// <summary>
/// Declares no fields of its own. Everything it sets up is kept in the static repositories and in
/// VariablesPassing, so the effects last beyond this component and its scene.
/// </summary>
public class AppStartControl : MonoBehaviour
{
    /// <summary>
    /// Unity calls Start once for this component after it is enabled. All the steps below run one
    /// after another in that single call on the main thread, including the database writes and the
    /// Android call.
    /// </summary>
    void Start() {
        // A missing avatar 0 is the only first-run test. Once that avatar exists, neither the
        // avatars nor the tutorial tasks are created again, even if the user has since deleted
        // every task.
        if (AvatarRepository.GetAvatar (0) == null) {
            // The five avatars differ only in the second argument, which runs from 0 to 4. All
            // five share the first argument 0 and the same display name.
            AvatarRepository.NewAvatar (0, 0,"Epic Warrior");
            AvatarRepository.NewAvatar (0, 1,"Epic Warrior");
            AvatarRepository.NewAvatar (0, 2,"Epic Warrior");
            AvatarRepository.NewAvatar (0, 3,"Epic Warrior");
            AvatarRepository.NewAvatar (0, 4,"Epic Warrior");

            // Each tutorial task is due today and is built by newTask. Its time of day therefore
            // comes from the clock at this moment, and it gets the shared defaults set there. Only
            // the description and the epicness differ between the five tasks.
            TaskRepository.Insert(newTask(DateTime.Today, "Press pencil icon in the top-left to add a new task.", 300));
            TaskRepository.Insert(newTask(DateTime.Today, "Tap this text to edit details.", 150));
            // Across the five tasks the epicness values are 300, 150, 150, 100 and 300. Each value
            // is passed unchanged into Task.Epicness.
            TaskRepository.Insert(newTask(DateTime.Today, "Complete a task by holding on the resette.", 150));
            TaskRepository.Insert(newTask(DateTime.Today, "Tap the date to add another quest to that day.", 100));
            // The tasks are inserted in this order, but newTask gives each of them PositionIndex
            // 99. Insertion order is therefore the only thing that separates them here, not a
            // distinct position value.
            TaskRepository.Insert(newTask(DateTime.Today, "Swipe left on this task to delete it.", 300));
        }

        // This check runs on every start, not only the first. A store that holds avatars but has
        // none marked active still triggers the scene switch.
        if (AvatarRepository.GetActiveAvatar () == null) {
            // No return follows the load request. The loot seeding, the patch, the screen size and
            // the reminder below still run in this same call.
            Application.LoadLevel ("ChangeAvatar");
        }

        // Seeding has to come first. The patch below reads FileName from loot 71, and on a first
        // run that row only exists after setLootDatabase has filled the table.
        setLootDatabase ();
        // Runs on every start. Its own test on loot 71 stops it once the names already have the
        // corrected form, so running it again changes nothing.
        lootDatabaseTypoPatch ();

        // Both fields receive the raw pixel size from Screen.width and Screen.height, read once at
        // startup. For example, a 1080 by 1920 portrait screen stores 1080 and 1920.
        VariablesPassing.screenWidthRatio = Screen.width;
        VariablesPassing.screenHeightRatio = Screen.height;

        // The alarm request is sent again on each start while the setting is on. When the setting
        // is off nothing is sent, and no code here cancels an alarm already set.
        if (SettingsRepository.IsWeekdayReminderEnabled()) {
            // Uses Unity's Android bridge: the UnityPlayer Java class exposes the running activity
            // through its static field currentActivity.
            AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
            // Calls a Java method that takes no arguments on the activity. The method is looked up
            // by this name string at run time, so any rename on the Java side must be made here
            // too.
            currentActivity.Call("setAlarmRepeat");
            // Both JNI wrappers are disposed right after use, the activity first and then the
            // class. This releases their Java references at once instead of waiting for garbage
            // collection.
            currentActivity.Dispose ();
            unityPlayer.Dispose ();
        }
    }

    /// <summary>
    /// Builds a Task with the fixed defaults for a new quest but does not insert it; the caller
    /// must do that, as Start does with TaskRepository.Insert. Because the method is public and
    /// static, other code can call it without an instance of this component.
    /// </summary>
    public static Task newTask(System.DateTime dueDate, string desc, int epicness)
    {
        Task t = new Task ();
        
        // Every task built here starts with Complete set to 0 and QuestType set to 1, whatever its
        // due date.
        t.Complete = 0;
        t.Description = desc;
        t.QuestType = 1;
        t.Epicness = epicness;
        // Every task built here gets PositionIndex 99, so such tasks all share the same position
        // value.
        t.PositionIndex = 99;
        // Only the date is taken from dueDate. The hour and minute come from the current clock on
        // the next lines, so the midnight time part of DateTime.Today never reaches SetLocalTime.
        t.SetLocalDate (dueDate);
        System.DateTime now = System.DateTime.Now;
        // Hour and minute are copied and the seconds are dropped. For example, a task made at
        // 14:37:52 gets the local time 14:37.
        t.SetLocalTime (now.Hour, now.Minute);
        // The recurrence fields are set to 0 and both frequency fields to 1 for every task.
        // Nothing in this method varies them.
        t.RecurranceRule = 0;
        t.Repeated = 0;
        t.RepeatFreq = 1;
        t.RepeatFreqAux = 1;

        // Called last, only after SetLocalDate and SetLocalTime, so it runs once the final local
        // date and time are both in place.
        t.SetUTCDateAndTime ();
        
        return t;
    }

    // Database referring to points of loot
    void setLootDatabase()
    {
        // GetLoot with no arguments serves as the emptiness test. If it returns anything, the
        // whole table below is skipped. Seeding is therefore all or nothing, and a table that
        // holds only some rows never gets the missing ones added.
        if (LootsRepository.GetLoot () == null) {
            // Loot short identifier, Loot texture, Sprite sheet position x, Sprite sheet position y, Sprite tile width, Sprite tile height, Loot name, Loot description, Loot rarity, Loot primary colour, Loot time spent required
            LootsRepository.NewLoots (1,"loot001",0,0,128,128,"Misty Iced Gem","A frosty rock of moderate value that has been known to leave some recipients a little cold.",0,"FFFFFF",3);
            // Every row, from id 1 to 154, uses the next id in order and a file name made of loot
            // plus the id padded to three digits, so id 2 gives loot002. The sprite position 0,0,
            // the 128 by 128 tile and the colour FFFFFF are the same on every row.
            LootsRepository.NewLoots (2,"loot002",0,0,128,128,"Cracked Iced Gem","A rare stone that is popular with collectors and jewellers, despite its seemingly patchy facade.",1,"FFFFFF",8);
            // Ids 1 to 3 share one name stem, and their last argument rises 3, 8, 15. Many later
            // groups of three follow the same rising pattern.
            LootsRepository.NewLoots (3,"loot003",0,0,128,128,"Perfect Iced Gem","A dazzlingly beautiful jewel that is sought after by merchants throughout the kingdom.",2,"FFFFFF",15);
            // Ids 4, 12, 13, 14 and 15 all pass 3 as the rarity argument, so that value is not
            // unique to one row.
            LootsRepository.NewLoots (4,"loot004",0,0,128,128,"Spyglass of Limited Perving","A cheap brass scope for surveying the closest areas of battlefield. More commonly used to survey the private quarters of comely maidens and well-formed gentleman.",3,"FFFFFF",4);
            LootsRepository.NewLoots (5,"loot005",0,0,128,128,"Spyglass of Increased Perving","A golden scope for surveying the distant outreaches of the battlefield. More commonly used to survey the private quarters of comely maidens and well-formed gentleman.",4,"FFFFFF",9);
            // Ids 4 to 6 continue the pattern with last values 4, 9 and 17.
            LootsRepository.NewLoots (6,"loot006",0,0,128,128,"Spyglass of Ultimate Perving","An enchanted scope for surveying the battlefields in far-off lands. More commonly used to survey the private quarters of foreign maidens and well-formed gentleman.",5,"FFFFFF",17);
            LootsRepository.NewLoots (7,"loot007",0,0,128,128,"Mittens of Cold Resistance","Fashioned from the oily hide of a mackerel, these gloves are not particularly warm, but they will shine the sun's rays into the eyes of foes if angled correctly.",6,"FFFFFF",6);
            LootsRepository.NewLoots (8,"loot008",0,0,128,128,"Thick Mittens of Cold Resistance","Layers of loft insulation tightly packed into an attractive pair of mittens will make your heating bill increase but your hands' discomfort fall noticeably.",7,"FFFFFF",12);
            // Ids 7 to 9 have last values 6, 12 and 18. 18 is the second-largest value in the
            // table.
            LootsRepository.NewLoots (9,"loot009",0,0,128,128,"Gnarled Mittens of Cold Resistance","Incorporating a highly powerful pottery kiln in each palm, these epically fiery gauntlets can defrost an ice lolly from 100 paces.",8,"FFFFFF",18);
            LootsRepository.NewLoots (10,"loot010",0,0,128,128,"Stablised Quiver","A cantilevered quiver allowing precision selection of arrows and hassle-free delivery.",9,"FFFFFF",2);
            LootsRepository.NewLoots (11,"loot011",0,0,128,128,"Anti-Shiver Quiver","An enchanted quiver that allows its user to grasp arrows with reliability, regardless of the level of peril they may be in.",10,"FFFFFF",7);
            // The rarity argument goes back to 3 here after reaching 10 at id 11, so it does not
            // rise steadily with the id in the first rows.
            LootsRepository.NewLoots (12,"loot012",0,0,128,128,"Rock Solid Quiver","The finest quiver known to man, akin to having arrows passed to you on the King's silver platter.",3,"FFFFFF",13);
            // Ids 13 to 15 form another named series with last values 1, 5 and 9.
            LootsRepository.NewLoots (13,"loot013",0,0,128,128,"Rascal's love-letter","A sealed letter of romantic intent, possibly written in gravy with a finger.",3,"FFFFFF",1);
            LootsRepository.NewLoots (14,"loot014",0,0,128,128,"Merchant's love-letter","A perfumed letter of romantic intent, written in red wine with a pastry-brush.",3,"FFFFFF",5);
            LootsRepository.NewLoots (15,"loot015",0,0,128,128,"Regal love-letter","A calligraphic letter of romantic intent, written in flowing prose on perfume scented calfskin.",3,"FFFFFF",9);
            LootsRepository.NewLoots (16,"loot016",0,0,128,128,"Helmet of Questionable Appeal","A sturdy item that offers admirable protection to the head, if you are prepared to overlook its ghastly appearance.",5,"FFFFFF",1);
            LootsRepository.NewLoots (17,"loot017",0,0,128,128,"Helmet of Slight Desire","A visually striking and attractive piece of headgear that may impair your vision, but will certainly protect one's bonce.",6,"FFFFFF",4);
            // Ids 16 to 18 have last values 1, 4 and 15, so the jump to the top of this series is
            // large.
            LootsRepository.NewLoots (18,"loot018",0,0,128,128,"Helmet of Unrelenting Splendour","A flamboyant crown-like helmet that will strike fear into the eyes of your enemies and provide a centrepiece for hamlets and citadels alike.",7,"FFFFFF",15);
            LootsRepository.NewLoots (19,"loot019",0,0,128,128,"Vile of Newt's Blood","An aquired taste rumoured to have positive effects if consumed by especially fortunate individuals.",8,"FFFFFF",3);
            LootsRepository.NewLoots (20,"loot020",0,0,128,128,"Vile of Centaur's Blood","A drink that combines a refreshingly crisp taste with frequently beneficial side effects.",9,"FFFFFF",6);
            // From id 21 onward the rarity argument is always the id minus one. For example, id 21
            // passes 20 and id 154 passes 153.
            LootsRepository.NewLoots (21,"loot021",0,0,128,128,"Vile of Dragon's Blood","A rich and satisfying tipple that causes power and energy to coarse through its drinker's body and soul.",20,"FFFFFF",9);
            LootsRepository.NewLoots (22,"loot022",0,0,128,128,"Tatty Wooden Chalice","Yes it leaks, yes you get the occasional lip splinter, but it's still better than cupping your hands.",21,"FFFFFF",1);
            LootsRepository.NewLoots (23,"loot023",0,0,128,128,"Smooth Pearl Chalice","Drink like... well, not Royalty, but someone who has more than a few gold coins, with this skilfully sculpted beverage vessel.",22,"FFFFFF",12);
            // Ids 22 to 24 have last values 1, 12 and 19. 19 is the largest last value in the
            // table, and only id 61 shares it.
            LootsRepository.NewLoots (24,"loot024",0,0,128,128,"Vintage Golden Chalice","A 24 carat, jewel encrusted goblet that is so beautiful it would actually be a scandal to fill with even the finest of the Royal wines.",23,"FFFFFF",19);
            LootsRepository.NewLoots (25,"loot025",0,0,128,128,"Ill Fitting Tunic of Ye High Street Shoppe","A nicely enough crafted garment that provides a modest intersection between potato sack and the Emperor's clothes.",24,"FFFFFF",3);
            LootsRepository.NewLoots (26,"loot026",0,0,128,128,"Popular Tunic of Ye Designer Shoppe","A piece of clothing that incorporates the latest trends with a nod to classic inspirations of the past.",25,"FFFFFF",14);
            // Ids 25 to 27 have last values 3, 14 and 18.
            LootsRepository.NewLoots (27,"loot027",0,0,128,128,"Exquisite Tunic of Ye Vintage Shoppe","A tunic tailored to perfection of all who wear it, and weaved from the finest silks in the land.",26,"FFFFFF",18);
            LootsRepository.NewLoots (28,"loot028",0,0,128,128,"Spurs of the Badger","When attatched to the wearer's boots these noble spurs will allow you to ride your horse with the grace of a punch-drunk Irish boxer.",27,"FFFFFF",7);
            LootsRepository.NewLoots (29,"loot029",0,0,128,128,"Spurs of the Goat","When attatched to the wearer's boots these impressive spurs will bolster your steed's movement from 4 directions to 8. Truly next-gen.",28,"FFFFFF",13);
            // Ids 28 to 30 have last values 7, 13 and 16.
            LootsRepository.NewLoots (30,"loot030",0,0,128,128,"Spurs of the Stallion","When attatched to the wearer's boots, these epic spurs will allow you and your ride to negotiate any terrain in any style whether it be canter, gallop or speed-of-light teleportation.",29,"FFFFFF",16);
            LootsRepository.NewLoots (31,"loot031",0,0,128,128,"Ancient Faded Map","A fairly reliable map that will definitely get you from A to B, although you might have unexpected trips via C, D and (in extreme cases) E.",30,"FFFFFF",2);
            LootsRepository.NewLoots (32,"loot032",0,0,128,128,"Old Worn Map","A detailed and well printed map that is the next best thing to a sightseeing tour, complete with dubious facts as told by a 'local'.",31,"FFFFFF",8);
            // Ids 31 to 33 have last values 2, 8 and 13.
            LootsRepository.NewLoots (33,"loot033",0,0,128,128,"State of the Art Map","A beautifully written, embossed map that details every nook and cranny of the lands, in an effort to make you know where you are like the back of your hand.",32,"FFFFFF",13);
            LootsRepository.NewLoots (34,"loot034",0,0,128,128,"Miniscule Money Pouch","This money pouch, while barely bigger than a thimble, has a nice cord fastening to stop your coins falling out.",33,"FFFFFF",1);
            LootsRepository.NewLoots (35,"loot035",0,0,128,128,"Roomy Money Pouch","A leather money pouch with space for enough coins to buy both Christmas and birthday presents.",34,"FFFFFF",6);
            // Ids 34 to 36 have last values 1, 6 and 17.
            LootsRepository.NewLoots (36,"loot036",0,0,128,128,"Gargantuan Money Sack","A cavernous money pouch that effectively acts as an offshore bank account, except that is attached to your hip. What will they think of next?!",35,"FFFFFF",17);
            LootsRepository.NewLoots (37,"loot037",0,0,128,128,"Modest Sorceror's Staff","A worn oak staff used to summon weak magic spells and assist the walking of bearded magicians.",36,"FFFFFF",8);
            LootsRepository.NewLoots (38,"loot038",0,0,128,128,"Vintage Sorceror's Staff","A polished willow staff used to summon impressive magic spells and pole vault over obstructions.",37,"FFFFFF",12);
            // Ids 37 to 39 have last values 8, 12 and 16.
            LootsRepository.NewLoots (39,"loot039",0,0,128,128,"Epic Sorceror's Staff","An engraved mahogany staff used to summon outrageous magic spells and guarantee its owner a place in the Magic Circle for life.",38,"FFFFFF",16);
            LootsRepository.NewLoots (40,"loot040",0,0,128,128,"Enchanted Glowing Sticks","Hand-operated happiness communicators used rhythmically to give the illusion of holding a big fish.",39,"FFFFFF",3);
            LootsRepository.NewLoots (41,"loot041",0,0,128,128,"Whistle of Summoning","Mouth-operated joy communicator used excitedly while giving the illusion of holding both a big fish and a little fish.",40,"FFFFFF",4);
            // Ids 40 to 42 step gently, with last values 3, 4 and 5.
            LootsRepository.NewLoots (42,"loot042",0,0,128,128,"Horn of Raving","Mouth-operated euphoria communicator used in a relentless frenzy while giving the illusion of holding a big fish, little fish and a cardboard box.",41,"FFFFFF",5);
            LootsRepository.NewLoots (43,"loot043",0,0,128,128,"Bronze Cutlass of the Small Lagoon","A pirate inspired blade suited to cutting foes into pieces of eight.",42,"FFFFFF",2);
            LootsRepository.NewLoots (44,"loot044",0,0,128,128,"Silver Cutlass of the Choppy Waters","A lightweight cutting device that allows one to balance a parrot on their shoulder while finding time to fight.",43,"FFFFFF",8);
            // Ids 43 to 45 have last values 2, 8 and 14.
            LootsRepository.NewLoots (45,"loot045",0,0,128,128,"Golden Cutlass of the Seven Seas","A truly swashbuckling piece of weaponry that proves authentic characters of the sea don't wear eyeliner.",44,"FFFFFF",14);
            LootsRepository.NewLoots (46,"loot046",0,0,128,128,"The Lil' Quill","Ok, so you're illiterate, but no-one needs to know that if you keep this useful writing stick in your pencil tin.",45,"FFFFFF",4);
            LootsRepository.NewLoots (47,"loot047",0,0,128,128,"Noble Quill","A quill perfect for those that 'could have got a 2:1, honest, my Liege, but I was finding myself at Jester's college as well as getting an education'.",46,"FFFFFF",6);
            // Ids 46 to 48 have last values 4, 6 and 9.
            LootsRepository.NewLoots (48,"loot048",0,0,128,128,"Scholar's Quill","A blank page is transformed into a canvas for the musings and theories of the ideal dinner party guest, if you keep this magnificent ink-applier on your person.",47,"FFFFFF",9);
            LootsRepository.NewLoots (49,"loot049",0,0,128,128,"Tattoo of Incarceration","A dated piece of barbed wire inked shakily onto the arm by someone who appears to have been on horseback at the time.",48,"FFFFFF",1);
            LootsRepository.NewLoots (50,"loot050",0,0,128,128,"Tattoo of Limited Enlightenment","A philisophical phrase translated with reasonable accuracy, and inked for life onto the inner wrist.",49,"FFFFFF",7);
            // Ids 49 to 51 have last values 1, 7 and 12.
            LootsRepository.NewLoots (51,"loot051",0,0,128,128,"Tattoo of The Celebrity ","An angel, three children's names (spelt correctly in a gothic typeface) and the long face of your noble steed, all blended into an inky sleeve.",50,"FFFFFF",12);
            LootsRepository.NewLoots (52,"loot052",0,0,128,128,"Armour of the Llama","A suit of armour that, granted, offers poor protection from weaponry, but is both warm and cuddly, so try snuggling your foes to death.",51,"FFFFFF",3);
            // Ids 52 and 53 are a pair rather than three, with last values 3 and 8.
            LootsRepository.NewLoots (53,"loot053",0,0,128,128,"Armour of the Piranha","A suit of armour that allows its wearer to attack with devastating force, as long as your enemy is in a river, lake or (at a push) a paddling pool.",52,"FFFFFF",8);
            LootsRepository.NewLoots (54,"loot054",0,0,128,128,"Pet Flea","A faithful companion which in what it lacks as a noble steed more than makes up for when one is accused of having headlice.",53,"FFFFFF",1);
            LootsRepository.NewLoots (55,"loot055",0,0,128,128,"Pet Spider","Dog? 4 legs. Griffin? 4 legs. Pegasus? 4 legs? (I'm not sure either.) Spider! 8 LEGS! Just be careful at bathtime, ok?",54,"FFFFFF",2);
            LootsRepository.NewLoots (56,"loot056",0,0,128,128,"Bullet of Silver Foil","Although dangerous when augmented with a blast of microwaves, this bullet lacks a bit of oomph for when squaring off against a more armoured foe.",55,"FFFFFF",6);
            LootsRepository.NewLoots (57,"loot057",0,0,128,128,"Bullet of Silver Plate","Despite its broad surface area this silver platter can reach impressive speeds, and - when supporting a number of posh entrées - will cause serious damage.",56,"FFFFFF",9);
            // Ids 56 to 58 have last values 6, 9 and 14.
            LootsRepository.NewLoots (58,"loot058",0,0,128,128,"Solid Silver Bullet","This fine item of ammunition would stop any lycan attack, as they are silver through and through. Unfortunately this makes them too heavy to shoot and must be flung at the enemy with a flailing limb.",57,"FFFFFF",14);
            LootsRepository.NewLoots (59,"loot059",0,0,128,128,"Cracked Crystal Skull","Although clearly well worn, this skull's holes can be interpreted by the optimist as built for ventilation and speed.",58,"FFFFFF",10);
            LootsRepository.NewLoots (60,"loot060",0,0,128,128,"Tarnished Crystal Skull","Ok, so it is a little bit worse for wear, but this skull still glistens like the decapitated sweaty head of its previous owner.",59,"FFFFFF",15);
            // Ids 59 to 61 have last values 10, 15 and 19. Id 61 shares the table's top last value
            // with id 24.
            LootsRepository.NewLoots (61,"loot061",0,0,128,128,"Polished Crystal Skull","An ornament so magnificent it could be used as the focal part of the opening ceremony of a high class leisure centre.",60,"FFFFFF",19);
            LootsRepository.NewLoots (62,"loot062",0,0,128,128,"Warped Paperclip Of Holding","Sometimes this paperclip will manage to hold itself to a single piece of paper. Sometimes.",61,"FFFFFF",1);
            LootsRepository.NewLoots (63,"loot063",0,0,128,128,"Titanium Paperclip Of Sheaf Management","More gripping than a bulldog eating your ankle, it is lightweight, practical and won't offer advice at how to write a letter.",62,"FFFFFF",4);
            LootsRepository.NewLoots (64,"loot064",0,0,128,128,"Honeycomb Paperclip Of Supreme Organisation","Statuesque. Magnificent. Gleaming with arrogance. All have been used to describe this five star fastening device.",63,"FFFFFF",8);
            LootsRepository.NewLoots (65,"loot065",0,0,128,128,"Flask of Soured Cat's Milk","Suckled from the putrid teat of Sheba, this milk is high in protein and ick factor.",64,"FFFFFF",1);
            LootsRepository.NewLoots (66,"loot066",0,0,128,128,"Friesian Cold Cow's Milk","Fresh from the pasture-gazing udders of a free range Friesian cow-goat-donkey cross.",65,"FFFFFF",5);
            // Ids 65 to 67 have last values 1, 5 and 17.
            LootsRepository.NewLoots (67,"loot067",0,0,128,128,"Transcendental Milk Of Human Kindness","Best not say where this is from, eh? But, it's very expensive and very black market. Bottoms up!",66,"FFFFFF",17);
            LootsRepository.NewLoots (68,"loot068",0,0,128,128,"Shirt Of Ready Fitted Sleeves","Perfect for when two raincoat sleeves stitched onto a vest is both socially and fashionably unacceptable.",67,"FFFFFF",6);
            LootsRepository.NewLoots (69,"loot069",0,0,128,128,"Shirt Of Double Cuffed Verisimilitude","Look smart and sharp and woo the girls and/or boys with this unnecessary use of fabric.",68,"FFFFFF",15);
            LootsRepository.NewLoots (70,"loot070",0,0,128,128,"Shirt Of Built In Trousers","Why put on a shirt when you can put on a shirt and trousers? Why dress twice when you can dress once?",69,"FFFFFF",16);
            // Ids 71 to 80 are the rows that lootDatabaseTypoPatch rewrites. Fresh seeding already
            // writes their names as loot071 to loot080, the same form the patch produces, so on a
            // table filled here the patch's test never matches.
            LootsRepository.NewLoots (71,"loot071",0,0,128,128,"Romper Suit Of The Infinite Romp","Relive your pre-childhood with this stylish all-in-one armour, plated with Elven silver.",70,"FFFFFF",16);
            LootsRepository.NewLoots (72,"loot072",0,0,128,128,"Dank Smelling Satchell","There's an old apple core, half a spilled latte and a smashed jar of Crab Paste in there somewhere, nestling at the bottom of the pocket you always forget about.",71,"FFFFFF",6);
            LootsRepository.NewLoots (73,"loot073",0,0,128,128,"Pine Scented Satchell","The crab paste and apple core at the bottom have somehow mated and provided the nutrients for sprouting a small woodland glade.",72,"FFFFFF",8);
            LootsRepository.NewLoots (74,"loot074",0,0,128,128,"Myrrh Infused Satchell","The Bag-Elves have been collecting the sap from the copse in the secret pocket - now shipping internationally at competitive rates!",73,"FFFFFF",10);
            LootsRepository.NewLoots (75,"loot075",0,0,128,128,"Tepid Latte of Faint Pleasure","Fresh from the hour-old vats of goat milk at your ubiquitous high street coffee shop, you drink this more out of habit than of pleasure.",74,"FFFFFF",3);
            LootsRepository.NewLoots (76,"loot076",0,0,128,128,"Someone Else's Latte of Accidental Thieving","There's been a mix-up at the collection point - but this one is so much nicer than what you ordered.",75,"FFFFFF",6);
            LootsRepository.NewLoots (77,"loot077",0,0,128,128,"Latte of Ultimate Scolding ","With milk that was boiled, frothed and aerated at the centre of the Sun, the creamy goodness of this drink will go down in history, as well as strip the flesh from your oesophagus.",76,"FFFFFF",12);
            LootsRepository.NewLoots (78,"loot078",0,0,128,128,"Beautiful Blunt Axe of Form Over Function","Lovely, transcendant, stunning are just some words that spring to mind. Also, useless.",77,"FFFFFF",4);
            LootsRepository.NewLoots (79,"loot079",0,0,128,128,"Ugly Blunt Axe of Function Over Form","It's hardly a looker, but it does the attempts to do the job, at least. But fails.",78,"FFFFFF",7);
            // Id 80 is the last row in the range the patch loops over. Every row after it is left
            // alone by the patch.
            LootsRepository.NewLoots (80,"loot080",0,0,128,128,"Sharp Axe","Finally, an axe that does axey things, regardless of the aesthetics.",79,"FFFFFF",16);
            LootsRepository.NewLoots (81,"loot081",0,0,128,128,"Face Cream of Vitality +5","The only face-cream on the market to contain Vitaglobulons(TM), a revolutionary fiction which can speed up regeneration by up to 50%.",80,"FFFFFF",3);
            LootsRepository.NewLoots (82,"loot082",0,0,128,128,"Face Cream of Age -10","Years of questing can hang heavily upon your visage. Wipe them away with this creamy elixir.",81,"FFFFFF",13);
            // Ids 81 to 83 have last values 3, 13 and 17.
            LootsRepository.NewLoots (83,"loot083",0,0,128,128,"Face Cream of Eternal Comeliness","With the armour of a barbarian and the baby-soft skin of a schoolchild, no-one would ever guess the decades of questing you have undertaken.",82,"FFFFFF",17);
            LootsRepository.NewLoots (84,"loot084",0,0,128,128,"Squirrel Pelt","The ratty, weatherbeaten hide of a scrawny grey squirrel.",83,"FFFFFF",1);
            LootsRepository.NewLoots (85,"loot085",0,0,128,128,"Otter Pelt","Tarka look at this! Oily yet unexpectedly trendy, be proud of the sacrifice these peaceful, quiet creatures of the riverbank made for fashion.",84,"FFFFFF",5);
            // Ids 84 to 86 have last values 1, 5 and 15.
            LootsRepository.NewLoots (86,"loot086",0,0,128,128,"Wolverine Pelt","A pelt fit for a superhero! You are so masculine, so heroic, that only the hide of a giant weasel can do justice to your tumescence.",85,"FFFFFF",15);
            LootsRepository.NewLoots (87,"loot087",0,0,128,128,"Flask of Curry Sauce","For when you cannot bear to not curry every meal you eat while questing on the road.",86,"FFFFFF",2);
            LootsRepository.NewLoots (88,"loot088",0,0,128,128,"Flask of Eyeblind Ale","One sip of this will make your nosehairs drop out, so imagine how many aeroplanes a whole flask could power.",87,"FFFFFF",5);
            LootsRepository.NewLoots (89,"loot089",0,0,128,128,"Flask of Rice Pudding","Twin this with the Flask Of Holy Jello for a refreshing, portable dessert.",88,"FFFFFF",4);
            LootsRepository.NewLoots (90,"loot090",0,0,128,128,"Flask of Holy Jello","Rich and fruity, it is the perfect companion to the Flask Of Rice Pudding.",89,"FFFFFF",9);
            LootsRepository.NewLoots (91,"loot091",0,0,128,128,"Flask of Spiced Elixir","A synonym for alcoholic Chai Tea, it keeps you cool when you're hot and hot when you're not.",90,"FFFFFF",12);
            LootsRepository.NewLoots (92,"loot092",0,0,128,128,"Flask of Eternal Carbonation","'The Everfizzer' to some, you can leave the lid off and it will never run out of bubbles. Until you spill it.",91,"FFFFFF",14);
            LootsRepository.NewLoots (93,"loot093",0,0,128,128,"Musings of a Forum Troll","Hilarious anecdotes of people who argue with other people in public places. Buckle up for a ride in the ROFLcopter.",92,"FFFFFF",16);
            LootsRepository.NewLoots (94,"loot094",0,0,128,128,"Big Book of Stuff","A thick book with yellow pages, used to gain height for kissing under misteltoe.",93,"FFFFFF",12);
            // Ids 95 and 96 swap the same words in their names, but they are separate rows with
            // last values 8 and 13.
            LootsRepository.NewLoots (95,"loot095",0,0,128,128,"The Stout Book of Pointless Achievements","Released annually so one can learn (again) pointless trivia on which Wizard has the most intelligent beard, and the highest number of goblins to ever ride a horse from Aberdeen to Bracknell.",94,"FFFFFF",8);
            LootsRepository.NewLoots (96,"loot096",0,0,128,128,"The Pointless Book of Stout Achievements","Topping the Worst Sellers list for seven years running, learn who, what and why are the biggest movers, shakers and brewers in the ale distribution world. But why? Why?",95,"FFFFFF",13);
            LootsRepository.NewLoots (97,"loot097",0,0,128,128,"Ye Paperbacke Quizzy Booke","TV Listings... seventeen different kinds of word game... AND a complimentary QUILL?!! Ye bargain.",96,"FFFFFF",17);
            LootsRepository.NewLoots (98,"loot098",0,0,128,128,"The Art of War by Leeroy Jenkins","Planning and executing a flawless raid? This book has it all. Apart from the planning and the flawless elements.",97,"FFFFFF",6);
            LootsRepository.NewLoots (99,"loot099",0,0,128,128,"The Art of Cookery by Leeroy Jenkins","Planning and executing a dinner party? This book fails to cover starters, fish courses, mains or desserts. At least it has chicken.",98,"FFFFFF",8);
            LootsRepository.NewLoots (100,"loot100",0,0,128,128,"Great Dane Psychology","A timeless work that blends canine intellectual experiments with Hamlet-style soliloquy and exposition.",99,"FFFFFF",17);
            LootsRepository.NewLoots (101,"loot101",0,0,128,128,"How To Drain Your Flagon","Drinking for beginners.",100,"FFFFFF",4);
            LootsRepository.NewLoots (102,"loot102",0,0,128,128,"I'll Take That As A Condiment","Master Chef Ragnarok Banespeed reminisces upon his lifetime of pushing Viking culinary boundaries.",101,"FFFFFF",12);
            LootsRepository.NewLoots (103,"loot103",0,0,128,128,"El Libro Binary of Central America","Juan Juan Juan Juan Zero Juan Zero Juan Juan Juan Zero Zero Zero Zero Juan.",102,"FFFFFF",6);
            LootsRepository.NewLoots (104,"loot104",0,0,128,128,"Fox-News","News... on foxes. Most of it is how they keep going through my bins. In fact, hunt them all now! TALLY HO!",103,"FFFFFF",10);
            LootsRepository.NewLoots (105,"loot105",0,0,128,128,"Waldo's Guide to Enochlophobia","A handy self-help guide for those who have a fear of crowds. Do not read if you also have a fear of stripey clothing.",104,"FFFFFF",7);
            LootsRepository.NewLoots (106,"loot106",0,0,128,128,"The Cake Is A Lie Diet","Lose 17 pounds a week by changing your diet with this one simple tip!",105,"FFFFFF",4);
            LootsRepository.NewLoots (107,"loot107",0,0,128,128,"The Book of +5 Comprension","This bok is esential for raeders and learned poeple alik",106,"FFFFFF",6);
            LootsRepository.NewLoots (108,"loot108",0,0,128,128,"Bloodrench: A Visitors Guide","The daylight sights & riveting nightlife of infamous Bloodrench city. A popular location for lovers of daylight and rivets.",107,"FFFFFF",9);
            LootsRepository.NewLoots (109,"loot109",0,0,128,128,"Bopty & Mossfin in 'Plume of Evil'","Bopty & Mossfin give chase to the nefarious Dr Lazarus, evil purveyor of evil feathery hats. Can they stop him a second time?",108,"FFFFFF",2);
            LootsRepository.NewLoots (110,"loot110",0,0,128,128,"Bopty & Mossfin and the Stockade of Arenus","Bopty & Mossfin have travelled in time! Join them in the fabled city of Arenus as they attempt to uncover the secret of the city's mysterious disappearance after a particularly contentious game of tennis.",109,"FFFFFF",3);
            LootsRepository.NewLoots (111,"loot111",0,0,128,128,"Bopty, Mossfin and the Tomb Of Lazarus","The evil Dr Lazarus has caused trouble for the last time... or has he? Bopty & Mossfin find themselves transported to renaissance France and forced to confront their darkest fears!",110,"FFFFFF",4);
            LootsRepository.NewLoots (112,"loot112",0,0,128,128,"Druids of The Fox God","The Almanac for Fox God Druids between the years of 1785 and 1790. Essential literature for any Fox God Druid enthusiast!",111,"FFFFFF",5);
            LootsRepository.NewLoots (113,"loot113",0,0,128,128,"Riddle of The Spiders Beard","This epic yet light-hearted poem by Crunkor Bufftush is widely considered to be the foremost example of the style.",112,"FFFFFF",2);
            LootsRepository.NewLoots (114,"loot114",0,0,128,128,"Undercover Shrubber","A spell that envelops the user in an authentic hedge coat, perfect for moving in outdoor environments without being detected.",113,"FFFFFF",1);
            // Ids 115 to 121 step the last value up by one per row, from 1 to 7.
            LootsRepository.NewLoots (115,"loot115",0,0,128,128,"Hot Blast of Warm Fire","Summon fiery rings of death to attack and destroy your foe, or at the very least singe their eyebrows.",114,"FFFFFF",1);
            LootsRepository.NewLoots (116,"loot116",0,0,128,128,"Goldfarmer","Unleash poorly-paid minons to collect many gold from the land in your stead.",115,"FFFFFF",2);
            LootsRepository.NewLoots (117,"loot117",0,0,128,128,"Beard Erruptor","Transforms a pre-pubescent face into a hairy kingdom, perfect for storing your lunchtime burrito for later on.",116,"FFFFFF",3);
            LootsRepository.NewLoots (118,"loot118",0,0,128,128,"Auto Complete","A spell to finish that dull accounting spreadsheet while you sit back and slurp your frappucino.",117,"FFFFFF",4);
            LootsRepository.NewLoots (119,"loot119",0,0,128,128,"Wax On Wax Off","Unleash ancient Japanese martial arts techniques on your grandmother's upper lip.",118,"FFFFFF",5);
            LootsRepository.NewLoots (120,"loot120",0,0,128,128,"Glare Of Disapproval","For when you don't want to actually harm your foe, but just let them know it's really-not-on.",119,"FFFFFF",6);
            LootsRepository.NewLoots (121,"loot121",0,0,128,128,"Minty Fresh Blast","Open wide and say 'Ah' - your enemy cannot but stumble when faced with your minty lack of halitosis.",120,"FFFFFF",7);
            LootsRepository.NewLoots (122,"loot122",0,0,128,128,"Physician, Peel Thyself!","Cause your adversary's skin to unwrap itself like an orange. Have you got what it takes to do it in one piece?",121,"FFFFFF",2);
            LootsRepository.NewLoots (123,"loot123",0,0,128,128,"Condescending Shake Of Head","Nothing tells your foe 'You're nothing' like a slow shake of the head whilst looking to the heavens.",122,"FFFFFF",3);
            LootsRepository.NewLoots (124,"loot124",0,0,128,128,"Disappointed Tutting","You're not angry, you're just disappointed.",123,"FFFFFF",8);
            LootsRepository.NewLoots (125,"loot125",0,0,128,128,"Eureka!","Make your suggestions look even more inspired by casting this temporary lightbulb atop your crown.",124,"FFFFFF",5);
            LootsRepository.NewLoots (126,"loot126",0,0,128,128,"The Root Of All Problems","Your foe will be rooted to the spot - literally - as he is agonizingly transformed into a majestic Redwood right before your very eyes.",125,"FFFFFF",12);
            LootsRepository.NewLoots (127,"loot127",0,0,128,128,"Thanksalatte!","Show your appreciation with a complimentary milky coffee.",126,"FFFFFF",16);
            LootsRepository.NewLoots (128,"loot128",0,0,128,128,"The Ballad Of The Whimkipper","It is said that even recalling the meter of this epic - yet terrible - poem can kill, so make sure you recite it terribly.",127,"FFFFFF",18);
            LootsRepository.NewLoots (129,"loot129",0,0,128,128,"Greenfingers","Make your foes' grassy paws fail to grasp anything with conviction.",128,"FFFFFF",13);
            // Ids 130 and 134 both carry 17, and several other values also repeat across the
            // table, so the last argument is not unique per row.
            LootsRepository.NewLoots (130,"loot130",0,0,128,128,"9 Inch Snails","Although this spell takes several hours to come into effect, its devastating slimy force is unrelenting.",129,"FFFFFF",17);
            LootsRepository.NewLoots (131,"loot131",0,0,128,128,"Forgetful Spell","Casting this hex will free a slot in your magical armoury. Can also be achieved by falling on one's head or downing 9 pints of Eyeblind Ale.",130,"FFFFFF",1);
            LootsRepository.NewLoots (132,"loot132",0,0,128,128,"Tumbleweed","Summon this lightweight, mobile shrubbery to make even the most confident person feel isolated and lonely.",131,"FFFFFF",2);
            LootsRepository.NewLoots (133,"loot133",0,0,128,128,"The Dead Sea","Unleash a torrent of oily, stagnant water upon the heads of your foes.",132,"FFFFFF",3);
            LootsRepository.NewLoots (134,"loot134",0,0,128,128,"Mr Spandex","Taunt your enemies by momentarily transforming into a crotch-stuffing, leotard-wearing pro-wrestling wannabe. Pelvic thrusting included.",133,"FFFFFF",17);
            LootsRepository.NewLoots (135,"loot135",0,0,128,128,"What A Petri Dish!","This powerful scroll should be used as a last resort. It summons Agar Jelly Of The Ancients, metamorphoses your foe into Physcomitrella Patens Of The Old Ones and traps them in a culture dish for the rest of time.",134,"FFFFFF",8);
            LootsRepository.NewLoots (136,"loot136",0,0,128,128,"The Book Club","Bound in nails and glass, use this double-length English / Sanskrit copy of War And Peace Extended Edition to batter the very vocabulary out of your enemies.",135,"FFFFFF",12);
            LootsRepository.NewLoots (137,"loot137",0,0,128,128,"Purple Rain","Summon a powerful monsoon of cherries, blueberries and raspberries that sweep aside your enemies while giving them 3 of their 5 a day.",136,"FFFFFF",9);
            LootsRepository.NewLoots (138,"loot138",0,0,128,128,"Waterslide of Excessive Force","This hex creates a wet and wild plastic tube that can fling a group of four, at a velocity quick enough to dislodge some, if not all, of their ill fitting swimwear.",137,"FFFFFF",6);
            LootsRepository.NewLoots (139,"loot139",0,0,128,128,"Trending Topic of #D00M","A dark cloud of #####'s will envelop all of your correspondence causing a communication breakdown of epic qualities.",138,"FFFFFF",14);
            LootsRepository.NewLoots (140,"loot140",0,0,128,128,"2 on Juan Situation","An ancient Aztec curse that causes not one but two opponents to attack each and every one of your adversaries.",139,"FFFFFF",16);
            LootsRepository.NewLoots (141,"loot141",0,0,128,128,"Season Finale","An intelligence boosting spell that allows you to answer (nearly) every question that has ever been posed. Just don't expect to know what 'the numbers' mean ok?",140,"FFFFFF",8);
            LootsRepository.NewLoots (142,"loot142",0,0,128,128,"The To-do List","Someone else's to-do list. They appear to need a new goat, to remember to renew a subscription to Berzerker, and to wash up the vials.",141,"FFFFFF",3);
            LootsRepository.NewLoots (143,"loot143",0,0,128,128,"Double Rainbows","Conjure two rainbows above your enemies - the mere sight of which will curdle their minds with glee.",142,"FFFFFF",1);
            // Ids 143 to 145 have last values 1, 4 and 10.
            LootsRepository.NewLoots (144,"loot144",0,0,128,128,"Pocket Calculator of The Apocalypse","Confidently calculate the cataclysm with this portable number cruncher. Ergonomically designed to fit comfortably in the jodhpurs of any one of the Four Horseman.",143,"FFFFFF",4);
            LootsRepository.NewLoots (145,"loot145",0,0,128,128,"Large Hadron Collider","There's nothing more satisfying than colliding a mortal enemy with a large hadron. For outdoor use only, preferably in an area the size of Switzerland. Small hadrons need not apply.",144,"FFFFFF",10);
            // Ids 146 to 148 form the last named series of three, with last values 2, 6 and 8.
            LootsRepository.NewLoots (146,"loot146",0,0,128,128,"Leather Pocket Protector","A stylish and co-ordinated addition to your leather pockets, over 5 cows graciously sacrificed their lives to protect your pens.",145,"FFFFFF",2);
            LootsRepository.NewLoots (147,"loot147",0,0,128,128,"Studded Pocket Protector","Protect your breast or thigh with this tiny Viking shield, riven with sharp iron studs that will easily lacerate any pocket. Pillaging optional.",146,"FFFFFF",6);
            LootsRepository.NewLoots (148,"loot148",0,0,128,128,"Steel Pocket Protector","None shall pass! Nothing will be able to penetrate this pocket fortress, not even you! So don't accidentally use it for storage or anything ridiculous like that.",147,"FFFFFF",8);
            LootsRepository.NewLoots (149,"loot149",0,0,128,128,"Balrog pour homme","The most powerful deodorant known to man, demon or swamptroll. Dry underarms and underwings, 24 hour protection guaranteed.",148,"FFFFFF",7);
            LootsRepository.NewLoots (150,"loot150",0,0,128,128,"Bewitche pour elle","Containing essence of Sea Harpy, this enchanting perfume will prove irresistible to any hero, pageboy, or evil prince regent enslaving the townspeople for his own nefarious means.",149,"FFFFFF",9);
            LootsRepository.NewLoots (151,"loot151",0,0,128,128,"Dictionary of Speels (Abridged)","For the spelling enthusiast in all of us, finally discover the difference between 'Incarcaration' and 'Incarceration'.",150,"FFFFFF",16);
            LootsRepository.NewLoots (152,"loot152",0,0,128,128,"Shiny Apple","Neither golden nor delicious, a shiny Apple with a glossy 'screen' and a stalk 'charging cable'. It's the perfect way to access the PipStore within.",151,"FFFFFF",9);
            LootsRepository.NewLoots (153,"loot153",0,0,128,128,"Enchanted Mop of Time Warping","Grasp the handle, clean your floor, magically hours will have passed.",152,"FFFFFF",3);
            // Id 154 is the final row. Like every row here it passes the colour FFFFFF and the
            // standard 128 by 128 tile.
            LootsRepository.NewLoots (154,"loot154",0,0,128,128,"Tattoo of The Empty Inbox","Commemorate that joyous day of the Empty-Inbox for the rest of your natural life and beyond, with this charming piece of low-rent skinwork. Complete with your name, spelled wrong.",153,"FFFFFF",10);
        }

        // Allow loots to be obtained
        LootsAcquiredRepository.ifInitialise();
    }

    // 0.25 spelling typo loot patch - corrects the file names of loots 71 to 80, which were stored with an extra zero
    void lootDatabaseTypoPatch()
    {
        // Loot 71 stands for the whole range: only its FileName is compared, and only the exact
        // old form loot0071 starts the rewrite. The test reads FileName straight from the result,
        // so loot 71 must exist, which the seeding in Start ensures on a first run.
        if (LootsRepository.GetLoot (71).FileName == "loot0071") {
            // The inclusive bounds cover exactly ten ids, 71 through 80.
            for (int i = 71;i <= 80;i++) {
                // Each row in the range is fetched again by its own id, rather than reusing the
                // row checked above, before its name is replaced.
                EpicWin.Loot l = LootsRepository.GetLoot (i);
                // Concatenation gives loot0 followed by the id in decimal: 71 becomes loot071 and
                // 80 becomes loot080. This matches the three-digit names that setLootDatabase
                // writes.
                l.FileName = "loot0" + i;
                // Each row is saved right after its name changes, so the ten rows are written one
                // at a time rather than as one batch.
                LootsRepository.UpdateLootForPatch (l);
            }
        }
    }
}
