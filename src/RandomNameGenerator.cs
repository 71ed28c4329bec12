/*
 * Picks random person names from two fixed in-memory lists. The constructor fills one list for
 * CreateRandomGuyName and one for CreateRandomFemaleName. CreateRandomName first flips a roughly
 * even coin and then draws from one of the lists. All draws go through one static System.Random
 * shared by every instance, and callers usually reach the generator through the lazily created
 * Instance property.
 */
using System.Collections.Generic;
using System;
using System.Linq;

/// <summary>
/// Holds no state besides the two name lists and the shared static random source, so after
/// construction every method only reads data.
/// </summary>
public class RandomNameGenerator
{
    /// <summary>
    /// Backing field for Instance. It stays null until the first read of that property, which
    /// creates and caches the object.
    /// </summary>
    private static RandomNameGenerator _instance;

    /// <summary>
    /// Pool drawn from by CreateRandomGuyName. The constructor assigns it a new list, so any change
    /// to the contents must be made there.
    /// </summary>
    private List<string> _malenames = new List<string>();
    /// <summary>
    /// Pool drawn from by CreateRandomFemaleName. Like the other list, it is reassigned in the
    /// constructor and never changed afterwards by the code here.
    /// </summary>
    private List<string> _femalenames = new List<string>();

    /// <summary>
    /// Builds both name pools. The constructor is public, so extra instances can exist beside
    /// Instance, and each one gets its own copies of the lists while sharing the static _rand.
    /// </summary>
    public RandomNameGenerator()
    {
        // Each string is returned exactly as written, including single-word entries and any
        // trailing space. An exact duplicate string would be drawn twice as often as the others,
        // because every index is equally likely.
        _malenames = new List<string>()
        {

            "Daanyaal Rosales",
            "Warren Lucas",
            "Vicky Wright",
            "Kayden Woodward",
            "Dominique Hardin",
            "Nolan Short",
            "Piotr Bevan",
            "Brody Jennings",
            "Ricardo Hogg",
            "Hassan Wharton",
            "Sydney",
            "Ronnie Palacios",
            "Alexis May",
            "Abdullahi Puckett",
            "Giles Bolton",
            "Jamal Madden",
            "Keith Brewer",
            "Aleksan",
            "Alexandru Lees",
            "Kinsley Barrera",
            "Diya Huerta",
            "Alix Browne",
            "Rhodri Hewitt",
            "Mattie Beech",
            "Kennet",
            "Ted Callahan",
            "Clark Guthrie",
            "Gordon Rowe",
            "Johnny",
            "Michal Oneill",
            "Frank Power",
            "Kenny G",
            "Tyrone King",
            "Mark Porter",
            "Jaydan Sykes",
            "Roman Sierra",
            "Leroy Sparks",
            "Euan Hanson",
            "Dan Villalobos",
            "Jak Cottrell",
            "Tanya Gutierrez",
            "Cohen Mathews",
            "Chase S",
            "Alan ",
            "Raja Donald",
            "Antony",
            "Paul Kim",
            "Kennedy Mann",
            "Ezra Shepherd",
            "Arthur S",
            "Leslie Gibbons",
            "Ada Espinosa",
            "Gianluca Pearson",
            "Thierry Quintero",
            "Carter Shaw",
            "Fergus Cannon",
            "Saul Espinoza",
            "Enzo Mi",
            "Peyton Pitt",
            "Jac Grey",
            "Rian Galloway",
            "Destiny Stanton",
            "Darius Caldwell",
            "Dylan Underwood",
            "Marcel Hollis",
            "Ronald S",
            "Asad Mcphee",
            "Erin Atkinson",
            "Louie Hill",
            "Faris Zavala",
            "Edmund Khan",
            "Xander Schwartz",
            "Lucian ",
            "Asha Timms",
            "Calum Fountain",
            "Julian Ib",
            "Cruz Mcneil",
            "Zakariya Mejia",
            "Kristi Molloy",
            "Sian Carlson",
            "Caiden Little",
            "Isa Boyce",
            "Jaiden Lowry",
            "Rayan Rees",
            "Kacey Field",
            "Tate Draper",
            "Rueben Blackburn",
            "Christie",
            "Kobi Greaves",
            "Liberty Seymour",
            "Alton Legge",
            "Harry Clements",
            "Ty Arias",
            "Felix Fletcher",
            "Kai Cain",
            "Braxton Moss",
            "Brooklyn Odonnell",
            "Alvin Merritt",
            "Hasnain Lowery",
            "Reginald Salazar",
            "Vincent Drake",
            "Lincoln Bowler",
            "Everly ",
            "Ismail Pitt",
            "Ray Wells",
            "Sasha Ko",
            "Jaxon W",
            "Haseeb Hibbert",
            "Kia Steele",
            "Bob Taylor",
            "Jaime Greene",
            "Troy D",
            "Callam O'Sullivan",
            "Loki Morton",
            "Szymon Welsh",
            "Lloyd Odom",
            "Amar Law",
            "Cian Skinner",
            "Kacper Justice",
            "Samir Browne",
            "Dexter Sutherland",
            "Steven Je",
            "Sonny Rhodes",
            "Allan Ratliff",
            "Francis ",
            "Yuvraj Armstrong",
            "Wilbur Lozano",
            "Hassan Kirkpatrick",
            "Jonath",
            "Huw Sampson",
            "Cormac",
            "Roy Hood",
            "Krystian Holder",
            "Lynn Warner",
            "Shayne Ho",
            "Nathanael Ryder",
            "Easton Vaughn",
            "Cyrus Ferrell",
            "Tiegan Olson",
            "Anita Mo",
            "Sion Be",
            "Ayman H",
            "Nico Lu",
            "Josef ",
            "Jonny Best",
            "Marcel Buckner",
            "Ebony Lynch",
            "Safa Hinton",
            "Belle Andrade",
            "Bartosz Peel",
            "Skyler Mcfarlane",
            "Caspar Davis",
            "Ayub Fenton",
            "Rico Ch",
            "Parker Meadows",
            "Joy Dodd",
            "Kamil Tucker",
            "Liam Bo",
            "Mae Lott",
            "Vivian Daly",
            "Macy Smyth",
            "Zak Knight",
            "Karl O'Quinn",
            "Rees Coombes",
            "Eshan Kaur",
            "Chad Underwood",
            "Renee Broadhurst",
            "Trevor Dillon",
            "Tommy Ba",
            "Zeeshan Jarvis",
            "Caelan Wharton",
            "Jeremia",
            "Percy Cooley",
            "Zachariah Bishop",
            "Herman J",
            "Frankie M",
            "Emmanuel",
            "Kurt Bu",
            "Jaya Spooner",
            "Dhruv Whitley",
            "Monty Carson",
            "Oskar William",
            "Ira Lam",
            "Tanner Frank",
            "Makayla Mccartney",
            "Xavier Appleton",
            "Haaris Chavez",
            "Ezra Derrick",
            "Cai Summers",
            "Eliza Phan",
            "Kaiden S",
            "Johnathan Handley",
            "Kobi Major",
            "Leslie Reyna",
            "Ahmed Marin",
            "Zack Burton",
            "Rafe Ratcliffe",
            "Remi Stephens",
            "Saul Ellwood",
            "Rafferty Howell"
        };

        // Same rules as the first pool: each entry is returned verbatim and has the same chance.
        // Adding or removing entries needs no other change, because the draw reads Count at call
        // time.
        _femalenames = new List<string>()
        {

            "Tiffany Dickson",
            "Sue Draper",
            "Zahra Sinclair",
            "Audrey Choi",
            "Christine",
            "Kaci Mays",
            "Sheila Morse",
            "Aliyah Carlson",
            "Lauryn Matthews",
            "Rita Garza",
            "Lili Ca",
            "Siobhan Hampton",
            "Jemima Macfarlane",
            "Saira Nguyen",
            "Kobi Humphrey",
            "Nikki Co",
            "Hudson Walters",
            "Jessie Newman",
            "Olivia S",
            "Rowan Watt",
            "Ashton Grant",
            "Eilish Andrew",
            "Debbie Bridges",
            "Madelyn Moss",
            "Caitlin Allison",
            "Allison ",
            "Lorna F",
            "Lillia Ball",
            "Dawn Wormald",
            "Alexa G",
            "Adrian Buckley",
            "Asher Squires",
            "Benedict Byrd",
            "Miley Melendez",
            "Kitty Macgregor",
            "Eshaal Mccoy",
            "Reeva Gay",
            "Dana Allen",
            "Brody Rigby",
            "Catherin",
            "Isra Le",
            "Melissa ",
            "Kye Thomson",
            "Zuzanna Seymour",
            "Jenny Snider",
            "Charlie ",
            "Ellen Ma",
            "Carol Akhtar",
            "Maisy Alford",
            "Bianca Charlton",
            "Aleena Greer",
            "Laurie ",
            "Alicia Alcock",
            "Tanisha ",
            "Gemma Mclaughlin",
            "Sacha Pickett",
            "Sami Horner",
            "River Parra",
            "Anjali B",
            "Rohan Edwards",
            "Maureen Reeve",
            "Aminah Harris",
            "Syeda Mac",
            "Jade Yang",
            "Tamsin Villanueva",
            "Cora Carson",
            "Rosemary Armstrong",
            "Peggy Ba",
            "Evelyn ",
            "Julia Rosas",
            "Ida Dixon",
            "Taylor Bradley",
            "Astrid Hood",
            "Ayaan Bowes",
            "Vivienn",
            "Rachel Dodd",
            "Harper Proctor",
            "Syed Fitzgerald",
            "Lucy Co",
            "Izabella Hurst",
            "Fatimah Hail",
            "Myah Huynh",
            "Annabel Ochoa",
            "Princess Hendrix",
            "Elodie Singh",
            "Jane Wa",
            "Aston Zimmerman",
            "Leona W",
            "Haley Valencia",
            "Remi Penn",
            "Kiran Truong",
            "Verity Delarosa",
            "Trinity Roach",
            "Minnie ",
            "Ela Sparrow",
            "Penelope Snow",
            "Roisin Coulson",
            "Melanie Brooks",
            "Alana Frye",
            "Chelsie Gordon",
            "Kade Lee",
            "Naomi Cohen",
            "Simran Kaur",
            "Kenzie Gilmore",
            "Farrah Melendez",
            "Ida Holland",
            "Alicja Timms",
            "Karolina Lyon",
            "Georgia",
            "Nelly Vaughn",
            "Bethany Hastings",
            "Willie Morris",
            "Glenda Gross",
            "Ava Tierney",
            "Rita Cline",
            "Lara Ponce",
            "Iris Hurley",
            "Kelsie Correa",
            "Tyler Ireland",
            "Sami Hutton",
            "Elle Burch",
            "Kimberley Workman",
            "Desiree Blundell",
            "Emelia Wood",
            "Esme Hogan",
            "Keely Kim",
            "Harris West",
            "Bernice Casey",
            "Aleesha Todd",
            "Rosa Clemons",
            "Esmae Mustafa",
            "Danielle He",
            "Ella-Rose Evans",
            "Theresa Hickman",
            "Annabella Woodcock",
            "Imaan Foreman",
            "Ava-Rose Roy",
            "Angela P",
            "Rowan Young",
            "Brodie Connolly",
            "Abbey Larson",
            "Jasmine Brady",
            "Haydn Pitts",
            "Sue Pearce",
            "Lillie-Mae Crossley",
            "Troy Wainwright",
            "Ariella Knapp",
            "Henriett",
            "Cassie Carrillo",
            "Vicki Watson",
            "Riley Jenkins",
            "Amar Sanders",
            "Ethel Lawson",
            "Pearl Riley",
            "Aliyah Hampton",
            "Iqra Duke",
            "Kian Alvarez",
            "Jamie Dudley",
            "Judy Ru",
            "Skylar Davila",
            "Alayna Mahoney",
            "Ivy Bird",
            "Gabriella O'Brien",
            "Raya Flynn",
            "Kathy ",
            "Leyla Baxter",
            "Aleeza Carpenter",
            "Zane Woolley",
            "Sienna Cope",
            "Shayne Sierra",
            "Amelia Bone",
            "Athena Chester",
            "Leia Mcguire",
            "Joann",
            "Kaitlyn",
            "Regina ",
            "Brooklyn Becker",
            "Joel Mcnamara",
            "Joss Lim",
            "Loretta Burke",
            "Lily-Rose Higgins",
            "Keisha Dyer",
            "Lucille",
            "Jose Wells",
            "Aliya Appleton",
            "Amy Burton",
            "Faiza Irwin",
            "Zainab Shepherd",
            "Emilia Haworth",
            "Nicola ",
            "Isobella Churchill",
            "Tonya Wh",
            "Nell Kidd",
            "Sharon",
            "Diya Legge",
            "Vanessa Nash",
            "Ciaran Cain",
            "Codie Collier",
            "Gina Mercer",
            "Chelsey Ortega"
        };
    }

    
    /// <summary>
    /// Gives one shared generator without callers having to construct or pass one around.
    /// </summary>
    public static RandomNameGenerator Instance
    {
        // The first read does the work of building both lists. Later reads only return the cached
        // reference.
        get
        {
            // The null check is the only guard here, so the object is built on the first access
            // and reused after that.
            if (_instance==null)
            {
                // Runs the public constructor, so the cached instance holds the same lists as any
                // instance built directly.
                _instance = new RandomNameGenerator();
            }

            // Every read after the first returns this same object, so all callers share its lists.
            return _instance;
        }
        
    }

    /// <summary>
    /// Returns one entry from _malenames, chosen uniformly at random.
    /// </summary>
    public string CreateRandomGuyName()
    {
        // Next(0, Count) has an exclusive upper bound, so for a list of 5 entries it yields 0 to 4
        // and the index is always in range. If the list were empty, Next(0, 0) returns 0 and the
        // indexer would throw ArgumentOutOfRangeException.
        return _malenames[_rand.Next(0, _malenames.Count)];
    }

    /// <summary>
    /// Returns one entry from _femalenames, chosen uniformly at random. It works exactly like
    /// CreateRandomGuyName.
    /// </summary>
    public string CreateRandomFemaleName()
    {
        // The exclusive upper bound keeps the index inside the list. An empty list would make this
        // indexer throw rather than return a value.
        return _femalenames[_rand.Next(0, _femalenames.Count)];
    }

    /// <summary>
    /// Chooses a pool with about even odds and then delegates. This is why the overall chance for
    /// one particular name depends on the size of its pool: with 4 entries in one list and 8 in the
    /// other, an entry in the first list has a 1/8 chance and one in the second a 1/16 chance.
    /// </summary>
    public string CreateRandomName()
    {
        // NextDouble returns a value in the range 0 inclusive to 1 exclusive. The float cast can
        // round values very close to 0.5 up, so the split is even only up to that rounding.
        float randomValue = (float)_rand.NextDouble();
        
        // Worked example: a draw of 0.31 is below 0.5, so a name comes from _malenames. A draw of
        // exactly 0.5 or higher, for example 0.87, takes the else branch and uses _femalenames.
        if (randomValue < 0.5f)
        {
            // add guy name
            return CreateRandomGuyName();


        }
        else
        {
            // add girl name
            return CreateRandomFemaleName(); 
            
        }
    }
    
    /// <summary>
    /// A single generator is shared across all instances and calls, so successive draws are spaced
    /// out. Separate Random objects created at nearly the same moment could produce matching
    /// sequences on runtimes that seed from the clock. It is created by the static field
    /// initializer before any method here uses it.
    /// </summary>
    static System.Random _rand = new System.Random();
}
