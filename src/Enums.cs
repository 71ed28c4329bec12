/// <summary>
/// Game-wide lowercase enumerations for stats, events, furniture, tasks, sounds, tutorials, unlock
/// triggers and other lookup keys; most rely on implicit numbering from 0 in declaration order, so
/// reordering members changes their integer values.
/// </summary>
public enum checkvar{totalstats,averagestats, motivation, tech, usability, aesthetic, marketing}
public enum companyprop{averagescore, averaget, averageu, averagea, featureammount}
/// <summary>
/// Members are fixed at 0 to 3, whatever their order.
/// </summary>
public enum demographic{a = 0, b = 1, c = 2, d = 3}
public enum effectype{none, cash, motivation, popularity}
public enum emot{none, play, coffee, book, random}
/// <summary>
/// Event keys spread over several lines; the numbering is implicit and runs straight across the
/// line breaks, so inserting a member in the middle shifts every later value.
/// </summary>
public enum eventname{none, hacked, takenhostage, snippletintro, poach, magazine, resign, vacation2, Exhibition, broken, vacation, Hottest, inspiring, yutubreview, sponsor, 
	badreview, controversial, raise, blankstate, pkl, investorplus, investorminus, investorask, sabotage, reccomend, productplacement, techno, celebrate, resign2, applicant, 
	unlocktraining, unlockvacation, unlockresearch, unlockupgrade, unlockmarketing, unlockshop, unlockhire, unlockfeaturetool, unlockfeature, unlockemail, unlockmarketshare, 
	unlockcontractwork, unlockexhibition, unlockpatent, customerrequest, workoffer, product, enddemo, demoendnotif}
public enum eventstate{init, choice, response}
public enum eventtype{wait, setpath, emoticon, setspeed, hide}
public enum featurecategory{generic, socialmedia, chat, paymentgateway, video}
/// <summary>
/// none and oneonone are both 0, so they compare equal, and turning 0 back into a name can report
/// either one; the rest run 1 to 22 in declaration order.
/// </summary>
public enum featuretoolunlock{ none= 0, oneonone = 0, groupinterview= 1, flowchart= 2, dataflow= 3, usecase= 4, userstory= 5, domainanalysis= 6, wireframing= 7, designprototyping= 8, designconcept= 9, sequencediagram= 10, formalmethod= 11, codingstandart= 12, testdrivendevelopment= 13, codedocumentation= 14, customframework= 15, functionaltesting= 16, performancetesting= 17, securitytesting= 18, abtesting= 19, usabilitytesting= 20, desaturationtest= 21, betatest= 22}
public enum furnituretype{none, Aquarium, MejaEmployee, MejaCEO, AC, Papan, Dispenser, DingDong, Bunga, Console, TV, HiasanDinding, taman, coolcase, 
	sport, captainamerica, microwave, breadmaker, coffee, batman, ironman, spiderman, car, medal1, medal2, billiard, golf}
public enum proggresstask{none, research, feature, vacation, training, hire, shop, marketing, upgrade, featuretool, contractwork, researchdone, contractdone, numberofemployee}
public enum reactioncategory{generic}
public enum routetype{ exit, walk, gowork, exitwork, enter, hidden, work, appear}
public enum soundtype{none, click, beam, cashout, locked, unlock, truck, message, result, lamp, buttonclick, resultbad, close, open, affirmative, other, menu}
/// <summary>
/// The explicit numbers 0 to 9 match declaration order.
/// </summary>
public enum stats{none = 0, fired =1, vacation =2, disposed =3, goToWork =4, goToWalk =5, Walking =6, hidden =7, work =8, appear =9}
/// <summary>
/// The four max entries sit at 0 to 3 and the matching current stats follow at 4 to 7 in the same
/// order, so maxtech plus 4 gives tech.
/// </summary>
public enum stattype{maxtech,maxusability,maxaesthetic,maxmarketing, tech, usability, aesthetic, marketing}
public enum tutorialtype{none, newfeature, selectemployee, selectfeature, newcontract, choosepriority, newvacation, selectvacation, newtraining, selectraining, contractlist}
public enum twitkategoty{badaesthetic,goodaesthetic,badtechnology, replystartstartup, startstartup, badusability, goodusability, employeehappy, employeeunhappy, campusnews, moving, goodscore, replycampusnews, aboutcity}
/// <summary>
/// Conditions that can gate an unlock; the list continues on the next line, and the implicit
/// numbering runs on across it.
/// </summary>
public enum unlocktrigger{numberoffeatureminimum, numberofavailableresearchminimum, roomminimum, employeeminimum, motivationmaximum, 
	numberofcompetitor, averagemotivationminimum, averagemotivationmaximum, numberoffurnitureminimum, numberofinvestor, EmployeeMinimumMonth, FurnitureMinimumMonth, employeefull, featureproggressminimum}
