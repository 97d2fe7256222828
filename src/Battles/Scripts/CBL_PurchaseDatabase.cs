/*
 * Builds the shop's price catalogue when the component starts and keeps every price in a masked
 * form. Start draws one random key, then fills the category lists in a fixed order, each entry
 * receiving that key along with its price. Each Purchaseable keeps its own copy of the key and
 * stores its cost XORed with it, so the DNAcost property hands back the plain price when read and
 * masks it again when written. The eight attachment lists start empty and fill only through
 * SetAttachmentPrice; every other list, and the randomly generated creature entry, is filled by
 * Start itself.
 */
using System.Collections.Generic;
using UnityEngine;

// Creature Battles League
// Shop Database
// Has the prices for the different creature upgrades
public class CBL_PurchaseDatabase : MonoBehaviour
{
    /// <summary>
    /// Key drawn once in Start and passed to every Purchaseable built afterwards. Each item copies
    /// it at construction, so a later change here would not alter how existing items decode their
    /// prices.
    /// </summary>
    private int _masterSecurityKey;

    /// <summary>
    /// Single entry, not a list, created at the end of Start with an empty name and a cost of 0.
    /// Its cost can be rewritten later through DNAcost, which masks the new value with the key the
    /// entry was built with.
    /// </summary>
    public Purchaseable randomlyGeneratedCreature;
    /// <summary>
    /// The eight attachment lists below begin empty and are filled only by SetAttachmentPrice.
    /// Start never adds to them, so they stay empty until some caller supplies attachment prices.
    /// </summary>
    public List<Purchaseable> eyeAttachments = new List<Purchaseable>();
    public List<Purchaseable> earAttachments = new List<Purchaseable>();
    public List<Purchaseable> noseAttachments = new List<Purchaseable>();
    public List<Purchaseable> mouthAttachments = new List<Purchaseable>();
    public List<Purchaseable> armAttachments = new List<Purchaseable>();
    public List<Purchaseable> legAttachments = new List<Purchaseable>();
    public List<Purchaseable> backAttachments = new List<Purchaseable>();
    public List<Purchaseable> tailAttachments = new List<Purchaseable>();
    /// <summary>
    /// Filled by Start through the Set*Prices methods. Code that reads these lists before this
    /// component's Start has run finds them empty.
    /// </summary>
    public List<Purchaseable> shapeTypes = new List<Purchaseable>();
    public List<Purchaseable> shapePatterns = new List<Purchaseable>();
    /// <summary>
    /// Entries are added in a fixed order, and several carry identical names. A caller therefore
    /// has to pick an entry by its index in the list, not by its name.
    /// </summary>
    public List<Purchaseable> skills = new List<Purchaseable>();
    /// <summary>
    /// Index i of each upgrade list holds stat level i + 1. For example, healthUpgrades[0] is level
    /// 1 and healthUpgrades[9] is level 10.
    /// </summary>
    public List<Purchaseable> healthUpgrades = new List<Purchaseable>();
    public List<Purchaseable> attackUpgrades = new List<Purchaseable>();
    public List<Purchaseable> defenceUpgrades = new List<Purchaseable>();
    public List<Purchaseable> speedUpgrades = new List<Purchaseable>();
    /// <summary>
    /// creatures and arenas each hold exactly one entry after Start.
    /// </summary>
    public List<Purchaseable> creatures = new List<Purchaseable>();
    public List<Purchaseable> arenas = new List<Purchaseable>();

    /// <summary>
    /// Serializable so Unity can show and store it inside the public lists. Only the public type
    /// and name fields are serialized. The private key and masked cost are not, so they exist only
    /// at runtime.
    /// </summary>
    [System.Serializable]
    public class Purchaseable
    {
        public PurchaseableType type;
        public string name;
        /// <summary>
        /// Copy of the key this item was built with. Both the getter and the setter of DNAcost XOR
        /// with it, so it must stay the same for the item's whole life, or reads would no longer
        /// match what was written.
        /// </summary>
        private int _securityKey;
        /// <summary>
        /// Holds the price XORed with _securityKey, never the plain price. Read it only through
        /// DNAcost.
        /// </summary>
        private int _DNAcost;

        /// <summary>
        /// Stores the key before the price. The DNAcost setter reads _securityKey, so the key has
        /// to be in place before that setter runs.
        /// </summary>
        public Purchaseable(PurchaseableType _type, string _name, int key, int _cost)
        {
            type = _type;
            name = _name;
            // This assignment must come before the DNAcost assignment below. If the price were set
            // first, it would be masked with the field's default value, and later reads would XOR
            // it with a different key and return a wrong price.
            _securityKey = key;
            DNAcost = _cost;
        }

        /// <summary>
        /// Both directions use the same XOR, and XOR undoes itself, so writing a value and reading
        /// it back returns the value unchanged. With key 6 and a price of 300, the setter stores
        /// 300 ^ 6 = 298, and the getter returns 298 ^ 6 = 300.
        /// </summary>
        public int DNAcost
        {
            // Unmasks on every read, so callers always see the plain price while the field keeps
            // only the masked form.
            get { return _securityKey ^ _DNAcost; }
            // Masks the incoming plain price with this item's own key before storing it.
            set { _DNAcost = (value ^ _securityKey); }
        }
    }

    /// <summary>
    /// Unity calls this once, before the component's first frame update. The key has to be drawn
    /// before any Set*Prices call, because each new Purchaseable copies _masterSecurityKey at the
    /// moment it is constructed.
    /// </summary>
    private void Start()
    {
        // The int overload of Random.Range excludes its upper bound, so the key falls between 0
        // and int.MaxValue - 1 and is never negative.
        _masterSecurityKey = Random.Range(0, int.MaxValue);

        // The calls below only append to lists. Each category goes to its own list, so the order
        // between categories does not change any list's contents. Within each method, though, the
        // order of additions sets the indices.
        SetShapeTypesPrices();
        SetShapePatternsPrices();
        SetSkillsPrices();
        SetUpgradePrices();
        SetCreaturesPrice();
        SetArenaPrice();

        // Runs last and builds the single creature entry with a cost of 0, using the same key as
        // the catalogue lists.
        InitiliseRandomlyGeneratedCreature();
    }

    /// <summary>
    /// Public entry point that adds attachment prices to the lists. Start never calls it. Each call
    /// appends a new entry without checking for an existing name, so calling it twice with the same
    /// name leaves two entries. The item copies _masterSecurityKey as it is when the call runs.
    /// </summary>
    public void SetAttachmentPrice( PurchaseableType type, string name, int price )
    {
        // Only the eight attachment types match a case. Any other PurchaseableType falls through
        // the switch, and the call adds nothing, with no error.
        switch (type)
        {
            case PurchaseableType.EyeAttachment:
                // The type stored on the item is the case's own constant, which equals the type
                // argument that selected this case.
                eyeAttachments.Add(new Purchaseable(PurchaseableType.EyeAttachment, name, _masterSecurityKey, price));
                break;
            case PurchaseableType.EarAttachment:
                earAttachments.Add(new Purchaseable(PurchaseableType.EarAttachment, name, _masterSecurityKey, price));
                break;
            case PurchaseableType.NoseAttachment:
                noseAttachments.Add(new Purchaseable(PurchaseableType.NoseAttachment, name, _masterSecurityKey, price));
                break;
            case PurchaseableType.MouthAttachment:
                mouthAttachments.Add(new Purchaseable(PurchaseableType.MouthAttachment, name, _masterSecurityKey, price));
                break;
            case PurchaseableType.ArmAttachment:
                armAttachments.Add(new Purchaseable(PurchaseableType.ArmAttachment, name, _masterSecurityKey, price));
                break;
            case PurchaseableType.LegAttachment:
                legAttachments.Add(new Purchaseable(PurchaseableType.LegAttachment, name, _masterSecurityKey, price));
                break;
            case PurchaseableType.BackAttachment:
                backAttachments.Add(new Purchaseable(PurchaseableType.BackAttachment, name, _masterSecurityKey, price));
                break;
            case PurchaseableType.TailAttachment:
                tailAttachments.Add(new Purchaseable(PurchaseableType.TailAttachment, name, _masterSecurityKey, price));
                break;
        }
    }

    /// <summary>
    /// Appends 70 base shapes, all priced at 300. Each shape's index follows its position in this
    /// sequence, so inserting a line shifts the index of every shape after it.
    /// </summary>
    private void SetShapeTypesPrices()
    {
        // First entry, so "Egg" is index 0.
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Egg", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Portrait", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Seed", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Spikey", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Shroom", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Meow", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Spike", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Star Lite", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Square", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Trapezium", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Knobbly Top", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Brick", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Top Heavy", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Gravestone", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Tombstone", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Sponge", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Opal", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Droplet", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Heart", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Armed Ghost", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Hugger", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Trident", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Coin", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Hanky", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Rhino", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Rocky", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Head", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Jaw", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Wide Oblong", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Boomerang", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Cone Head", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Slug", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Worm", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Pomegranate", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Cat", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "X", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Buzz Cut", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Gummy", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Oval", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Prickels", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "High Five", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Hill", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "UFO", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Pear", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Saturn", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Starfish", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Tweet", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Skull", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Ham", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Bush", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Super Shroom", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Loaf", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Body", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Pebble", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Melted", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Big Ball", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Cloud", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Dome", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Ribbed", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Bumpy", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Bullet", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Devil", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Elvis", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Mango", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Conch", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Ghost", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Alien Capsule", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Fishy", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Monkey Nut", _masterSecurityKey, 300));
        shapeTypes.Add(new Purchaseable(PurchaseableType.BaseShape, "Sunshine", _masterSecurityKey, 300));
    }

    /// <summary>
    /// Appends 33 patterns. Index 0 is free, and the remaining 32 share one name and a price of
    /// 300.
    /// </summary>
    private void SetShapePatternsPrices()
    {
        // Index 0 costs 0. It is the only pattern a player can get without spending.
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "No Pattern", _masterSecurityKey, 0));
        // This entry and the 31 after it have the same name and price. Only their positions,
        // indices 1 to 32, tell them apart, so name lookups cannot distinguish them.
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
        shapePatterns.Add(new Purchaseable(PurchaseableType.ShapePattern, "this pattern for", _masterSecurityKey, 300));
    }

    /// <summary>
    /// Appends 73 skills. Index 0 is free, and the remaining 72 all cost 100.
    /// </summary>
    private void SetSkillsPrices()
    {
        // Index 0 costs 0, so "Dash" is the only skill here with no price.
        skills.Add(new Purchaseable(PurchaseableType.Skill, "Dash", _masterSecurityKey, 0));
        // This entry and the 71 after it all have the same name and a price of 100. Only their
        // list indices, 1 to 72, identify them.
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
        skills.Add(new Purchaseable(PurchaseableType.Skill, "", _masterSecurityKey, 100));
    }

    /// <summary>
    /// Fills the four stat-upgrade lists with the same ten-step price ladder, in level order.
    /// </summary>
    private void SetUpgradePrices()
    {
        // The prices rise at every level: 440, 920, 1010, 1230, 1680, 1890, 2240, 2550, 2900,
        // 3180. Buying all ten levels of one stat costs 18040 in total.
        healthUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Health 1", _masterSecurityKey, 440));
        healthUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Health 2", _masterSecurityKey, 920));
        healthUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Health 3", _masterSecurityKey, 1010));
        healthUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Health 4", _masterSecurityKey, 1230));
        healthUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Health 5", _masterSecurityKey, 1680));
        healthUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Health 6", _masterSecurityKey, 1890));
        healthUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Health 7", _masterSecurityKey, 2240));
        healthUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Health 8", _masterSecurityKey, 2550));
        healthUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Health 9", _masterSecurityKey, 2900));
        healthUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Health 10", _masterSecurityKey, 3180));

        // Same prices as the health ladder, level for level, so a matching index costs the same in
        // any of the four lists.
        attackUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Attack 1", _masterSecurityKey, 440));
        attackUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Attack 2", _masterSecurityKey, 920));
        attackUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Attack 3", _masterSecurityKey, 1010));
        attackUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Attack 4", _masterSecurityKey, 1230));
        attackUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Attack 5", _masterSecurityKey, 1680));
        attackUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Attack 6", _masterSecurityKey, 1890));
        attackUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Attack 7", _masterSecurityKey, 2240));
        attackUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Attack 8", _masterSecurityKey, 2550));
        attackUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Attack 9", _masterSecurityKey, 2900));
        attackUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Attack 10", _masterSecurityKey, 3180));

        // Defence uses the identical ladder. For example, defenceUpgrades[4] costs 1680, just as
        // healthUpgrades[4] does.
        defenceUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Defence 1", _masterSecurityKey, 440));
        defenceUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Defence 2", _masterSecurityKey, 920));
        defenceUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Defence 3", _masterSecurityKey, 1010));
        defenceUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Defence 4", _masterSecurityKey, 1230));
        defenceUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Defence 5", _masterSecurityKey, 1680));
        defenceUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Defence 6", _masterSecurityKey, 1890));
        defenceUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Defence 7", _masterSecurityKey, 2240));
        defenceUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Defence 8", _masterSecurityKey, 2550));
        defenceUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Defence 9", _masterSecurityKey, 2900));
        defenceUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Defence 10", _masterSecurityKey, 3180));

        // Speed completes the four identical ladders. Changing one stat's prices means editing
        // only its own ten lines.
        speedUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Speed 1", _masterSecurityKey, 440));
        speedUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Speed 2", _masterSecurityKey, 920));
        speedUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Speed 3", _masterSecurityKey, 1010));
        speedUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Speed 4", _masterSecurityKey, 1230));
        speedUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Speed 5", _masterSecurityKey, 1680));
        speedUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Speed 6", _masterSecurityKey, 1890));
        speedUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Speed 7", _masterSecurityKey, 2240));
        speedUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Speed 8", _masterSecurityKey, 2550));
        speedUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Speed 9", _masterSecurityKey, 2900));
        speedUpgrades.Add(new Purchaseable(PurchaseableType.Upgrade, "Creature Speed 10", _masterSecurityKey, 3180));
    }

    /// <summary>
    /// Adds one purchasable creature entry.
    /// </summary>
    private void SetCreaturesPrice()
    {
        // At 8000, this single entry costs more than any other price set in Start.
        creatures.Add(new Purchaseable(PurchaseableType.Creature, "Base Creature", _masterSecurityKey, 8000));
    }

    /// <summary>
    /// Adds one purchasable arena entry.
    /// </summary>
    private void SetArenaPrice()
    {
        // Arena at index 0 with a price of 1200.
        arenas.Add(new Purchaseable(PurchaseableType.Arena, "Arena", _masterSecurityKey, 1200));
    }

    /// <summary>
    /// Builds the lone randomlyGeneratedCreature entry, replacing any earlier one assigned to the
    /// field.
    /// </summary>
    private void InitiliseRandomlyGeneratedCreature()
    {
        // Created with a cost of 0 and the master key, so any later price written through DNAcost
        // is masked and unmasked with that same key.
        randomlyGeneratedCreature = new Purchaseable(PurchaseableType.Creature, "", _masterSecurityKey, 0);
    }
}
