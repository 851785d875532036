/*
 * Defines the avatar's database row: identity, name, one float total and one level and in-level
 * progress pair per stat, overall XP, an active flag and a weapon number. All of this is public
 * get/set properties, so SQLite-net can read and write them as columns. Besides the stored data,
 * each instance carries fixed lookup tables for level thresholds and level titles. LootsDatabase
 * reads XP_Currentlevel from the active avatar to decide which loot is unlocked.
 */
using System.Linq.Expressions;
using SQLite;
namespace EpicWin {
	//Stats class that is inserted into DB as a single row.
	public class AvatarStat {
	
		/// <summary>
		/// AutoIncrement with PrimaryKey lets SQLite assign the id on insert, so a new row's
		/// User_ID is only meaningful after it has been inserted.
		/// </summary>
		[AutoIncrement][PrimaryKey] public int User_ID {get;set;}
		public int Avatar_ID { get; set; }
		public string AvatarName { get; set; }
	
		public float Strength { get; set; }
		public float Stamina { get; set; }
		public float Intellect { get; set; }	
		public float Social { get; set; }	
		public float Spirit { get; set; }
		public int XP { get; set; }
		public bool Active { get; set; }
		public int Weapon { get; set; }
		/// <summary>
		/// Each stat has a level and a float that tracks XP inside that level. The same pairing
		/// repeats for Stamina, Intellect, Social, Spirit and overall XP, so adding a stat means
		/// adding both properties.
		/// </summary>
		public int Strength_Currentlevel { get; set; }
		public float Strength_Currentlevel_XP { get; set; }
		public int Stamina_Currentlevel { get; set; }
		public float Stamina_Currentlevel_XP { get; set; }
		public int Intellect_Currentlevel {get;set;}
		public float Intellect_Currentlevel_XP { get; set; }
		public int Social_Currentlevel {get;set;}
		public float Social_Currentlevel_XP { get; set; }
		public int Spirit_Currentlevel {get;set;}
		public float Spirit_Currentlevel_XP { get; set; }
		/// <summary>
		/// LootsDatabase.calNextLootOnTarget compares this value with Loot.MinLevel to decide which
		/// loot can be offered.
		/// </summary>
		public int XP_Currentlevel {get;set;}
		public float XP_Currentlevel_XP {get;set;}
		
		/// <summary>
		/// The constants below are fields, not properties, so SQLite-net's property-based column
		/// mapping does not store them. Each instance carries its own copy.
		/// </summary>
		public readonly int MAX_LEVEL = 20;
		/// <summary>
		/// Twenty cumulative thresholds, matching MAX_LEVEL, in strictly increasing order. The
		/// steps widen as levels rise: 1500 to 3000 is a gap of 1500, while 600000 to 800000 is a
		/// gap of 200000. Keeping the ascending order matters to anything that scans for the first
		/// threshold above a total.
		/// </summary>
		public readonly float[] TOTAL_XP_FOR_LEVEL = { 
			1500,	3000,	5250,	8250,	12000,	16500,	22500,
			30000,	41250,	56250,	75000,	97500,	120000,	150000,
			195000,	262500,	352500,	465000,	600000,	800000	};
		/// <summary>
		/// A rectangular array of five rows with twenty titles each, one title per level up to
		/// MAX_LEVEL. C# requires every row to have the same length, so a row cannot gain or lose a
		/// title without changing all the others.
		/// </summary>
		public readonly string[,] AvatarLevelDescriptions = { 
			{"Stumpy Dwarven Miscreant", 		"Stooping Dwarven Nerd-Do-Well", 	"Stocky Dwarven Roister-Doister", 		"Swarthy Dwarven Toiler", 		"Modestly Sized Hammer Handler", 	"Pint-Sized Pint-Quaffer", 	"Keeper of the Furrowed Monobrow", "Well-groomed Clansman",		"Minor Dwarven Data Miner", 		"Major Dwarven Data Miner", "Hoarder of the Many Golds", "Guardian of the Mythril Beard Comb", "Defender of the Forum", "Douser of the Flame-War", "Task-Orientated Trollsbane", "Keeper of The Golden Handshake", "Councillor of Local Government", "Dwarven Prince of Shortened ToDo", 	"Dwarven Giant of Tall Orders", 		"Towering Dwarven Overlord of Win"} ,  
			{"Miss Management", 				"Seeker of Employment", 			"Wench of Undesirable Tasks", 			"Wench of Gainful Employment", 	"Maiden of Well Made Plans", 		"Maiden of Juggled Priorities","Maiden of Iron Maiden",	 	"Mistress of Task Submission", 	"Mistress of Task Domination", 		"Senior Mistress of Multitasking", "Lady of Motivational Arts", "Arch-Mistress of Leet", "Revered Matron of Fulfilment", "Chief Purchasing Officer", "Trainee Fit Witch", "Qualified Fit Witch", "High Priestess of High Attainment", "Warrior Queen of the Serene", 	"Saint of Time Management", 		"Goddess of Time Win"},
			{"Barely Resting in Peace",			"Recently Deceased Undead Minion",  "Shambling Undead Minion",				"Marginally Decomposed Undead Minion",	"Bloated & Gaseous Undead Minion",		"Mostly Decomposed Undead Minion",		"Entirely Rotted Undead Minion",		"Ravaged Manbag of Brittle Bones","Shuffling Undead Corpse Scout", 	"Ambling Undead Corpse Scout", "Sprinting Undead Corpse Scout", "Emaciated Hero of Decay", "Haggard Prince of Optimisation", "Calcified Man-Witch","Fossilised Man-Witch","Zombified Collection of Organs", "Manager of Infernal Affairs", "Trainee of Necromancy", 		"Acredited Necromancer", 		"Arch-Necromancer of Win"}, 
			{"Epic Failer", 					"Corporate Newboy", 				"Meeting-Room Brawler", 				"Cubicle Pugilist", 			"Guardian of The Water-Cooler",		"Employee Of the Month", 	"Pwnan the Barbarian", 		"Corporate BrainStröm", 		"Destroyer of Tasklists", 			"Slayer of Schedules", 			"Regional Conquering Manager", "Branding Manager", "Commander of the Empty Inbox", "CEO of Pain", "Superhuman Resources Director", "Director of The Battlefield", "Lead Execution Architect", "Saviour of the CoWorker", 	"Arch Lord of Senior Management", 	"King FTW"},
			{"Recently Pruned Ent Sapling", 	"Infant Ent Sapling", 				"Twiggy Ent Sapling", 					"Junior Ent Sapling",	 		"Shrubby Ent Paladin", 				"Bushy Ent Paladian", 		"Topiary Escapee", 	 		"Greater Bushy Ent Paladian", 	"Woody Ent Mage",	 				"Ent Mage of Paperwork Mountain", "Rampant Ent Mage", "Storm Ravaged Ent Mage", "Gnarled Ent Mage", "Lumbering Ent Arch-Mage", "Sprouting Ent Arch-Mage", "Heavily Fruiting Arch-Mage", "Fruit-Laden Arch-Mage", 	"Tree of Knowledge",	 			"All Powerful Stump", "Fossilised Rock God of Win"},
		};

		/// <summary>
		/// The placeholders 0 to 22 must stay in step with the 23 arguments. Social is printed
		/// before Intellect in both the labels and the arguments, so add new fields to both lists
		/// at the same position.
		/// </summary>
		public override string ToString() {
			return
				string.Format(
					"User_ID: {0}, Avatar_ID: {1}, AvatarName: {2}, Strength: {3}, Stamina: {4}, Social: {5}, Intellect: {6}, Spirit: {7}, XP: {8}, Active: {9}, Weapon: {10}, Strength_Currentlevel: {11}, Strength_Currentlevel_XP: {12}, Stamina_Currentlevel: {13}, Stamina_Currentlevel_XP: {14}, Intellect_Currentlevel: {15}, Intellect_Currentlevel_XP: {16}, Social_Currentlevel: {17}, Social_Currentlevel_XP: {18}, Spirit_Currentlevel: {19}, Spirit_Currentlevel_XP: {20}, XP_Currentlevel: {21}, XP_Currentlevel_XP: {22}",
					User_ID, Avatar_ID, AvatarName, Strength, Stamina, Social, Intellect, Spirit, XP, Active, Weapon, Strength_Currentlevel, Strength_Currentlevel_XP, Stamina_Currentlevel, Stamina_Currentlevel_XP, Intellect_Currentlevel, Intellect_Currentlevel_XP, Social_Currentlevel, Social_Currentlevel_XP, Spirit_Currentlevel, Spirit_Currentlevel_XP, XP_Currentlevel, XP_Currentlevel_XP);
		}
    }
}
