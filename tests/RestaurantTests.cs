/*
 * Runs the Restaurant scene end to end. Each test builds a text script of down, move, up, tap,
 * wait, show and call steps, often with the imported Drag helper. It passes the script to Scene
 * through Play, sometimes with extra lines that declare objects, components and field values,
 * where an @ value names another object by its path. Each test then checks the returned log with
 * substring, prefix, suffix, count or regular-expression assertions. The string constants are
 * shared scene fragments, so editing one changes every test that appends it. Several assertions
 * depend on the exact order of show lines, so adding or dropping a show or wait step can break
 * EndsWith and split counts.
 */
using Xunit;
using static Tests.Run;

namespace Tests
{
    /// <summary>
    /// Each test runs its own script through Play and checks only that script's log, so the tests
    /// share no state.
    /// </summary>
    public class RestaurantTests
    {
        /// <summary>
        /// Path prefix for the chef's body parts. Paths that contain a space, such as Torso/Stand
        /// State, are wrapped in escaped quotes in the script, as CharacterSitsHoldsAndEats does.
        /// </summary>
        private const string Body = "Room/Chef/Body/";
        /// <summary>
        /// A glass at (-6, 3, 2) with a filler child that has a SpriteRenderer. The juice machine,
        /// water tap and bottle tests read that filler's colour to see what was poured.
        /// </summary>
        private const string Glass = "object Room/Glass IOGlass\nset Room/Glass Transform.localPosition -6,3,2\nset Room/Glass BoxCollider2D.size 0.5,0.8\n"
            + "object Room/Glass/filler SpriteRenderer\n";
        /// <summary>
        /// An oven at (0, 3, 4) with open, close and two fog children wired to its fields. The
        /// fragment also declares Room/Fish at (-6, 2, 2), which is why the oven tests can drag
        /// from (-6, 2) without declaring a fish of their own.
        /// </summary>
        private const string Oven = "object Room/Oven IOOven\nset Room/Oven Transform.localPosition 0,3,4\nset Room/Oven BoxCollider2D.size 2,1.5\nset Room/Oven IOOven.baseLine 0,-0.75,-0.1\n"
            + "object Room/Oven/open\nobject Room/Oven/close\nobject Room/Oven/Fog\nobject Room/Oven/Fog2\nset Room/Oven IOOven.foggAnim @Room/Oven/Fog\n"
            + "set Room/Oven IOOven.foggAnim2 @Room/Oven/Fog2\nobject Room/Fish IOFish\nset Room/Fish Transform.localPosition -6,2,2\nset Room/Fish BoxCollider2D.size 0.8,0.4\n";

        /// <summary>
        /// A static water tap at (0, 3, 3) whose watertap field points at its water child. Its box
        /// is 1.5 high, so it covers y 2.25 to 3.75, and the tests' taps at (0, 3.6) land inside
        /// it.
        /// </summary>
        private const string Tap = "object Room/Tap IOWaterTap\nset Room/Tap Transform.localPosition 0,3,3\nset Room/Tap BoxCollider2D.size 1,1.5\nset Room/Tap IOWaterTap.isStatic true\nobject Room/Tap/water\n"
            + "set Room/Tap IOWaterTap.watertap @Room/Tap/water\n";

        /// <summary>
        /// Every test runs in the Restaurant scene. Any extra object lines are passed through
        /// unchanged, and extra defaults to an empty string.
        /// </summary>
        private static string Play(string script, string extra = "") => Scene("Restaurant", script, extra);

        /// <summary>
        /// The first drag ends at (7.9, -4.9), but the log shows the tomato at (7.75, -4.75), 0.15
        /// inside on each axis. That log line is how this test checks that a dropped object stays
        /// in the room.
        /// </summary>
        [Fact]
        public void DroppedObjectsStayInTheRoomAndTheTableRulesHold()
        {
            // The steps run in this order: tomato to the room's corner, tomato onto the table,
            // brinjal (id 5124) to (4.5, 0), tomato onto the chair at (-2, -2.5). Each show
            // follows the drag it reports on.
            string output = Play("set Room/Brinjal IOBrinjal.id 5124\n" + Drag("3 0", "7.9 -4.9") + "show Room/Tomato\n" + Drag("7.75 -4.75", "4 -2")
                + "show Room/Tomato\n" + Drag("5 0", "4.5 0") + "show Room/Brinjal\n" + Drag("4 -2.25", "-2 -2.5") + "show Room/Tomato\n");
            Assert.Contains("Room/Tomato: active at (7.75, -4.75, 1.00) in scene", output);
            // The handler line and the position line must be adjacent, so the table drop has to
            // log its handling just before the tomato's next show.
            Assert.Contains("Tomato handled By Table (Restaurant.IETable)\nRoom/Tomato: active at (4.00, -2.25, 2.50) in scene", output);
            // Dropping the brinjal at (4.5, 0) must not produce a TableTop handling line.
            Assert.DoesNotContain("Brinjal handled By TableTop", output);
            Assert.Contains("Analytics: Restaurant: Tomato | handled by | Chair (Restaurant.Core.Enitites.IOChair)", output);
            // The chair drop is the last step, so the final log line must report the tomato under
            // Chair at (-2, -1.75), not at the requested y of -2.5.
            Assert.EndsWith("Room/Tomato: active at (-2.00, -1.75, 2.90) in Chair\n", output);
        }

        /// <summary>
        /// Walks one character through standing, sitting, holding and eating. Only the soup is
        /// declared here; the chef and tomato are used directly from the scene.
        /// </summary>
        [Fact]
        public void CharacterSitsHoldsAndEats()
        {
            string extra = "object Room/Soup IOFood\nset Room/Soup Transform.localPosition 1,1,2\nset Room/Soup BoxCollider2D.size 0.5,0.5\n";
            // The chef is pressed at (-6, -2) and carried to (-2, -2), and the tomato is dropped
            // at (-3, -0.5) into a hand slot. The soup is then pressed at (1, 1) and held at (-2,
            // 0.1) before release, which is where the mouth states are read.
            string output = Play("down -6 -2\nwait 0.1\nshow \"" + Body + "Torso/Stand State\"\nmove -2 -2\nwait 1\nup -2 -2\nwait 1\nshow Room/Chef\n"
                + "show \"" + Body + "Torso/Sit State\"\n" + Drag("3 0", "-3 -0.5") + "show Room/Tomato\nshow \"" + Body + "Hands/Left/Holding State\"\n"
                + "down 1 1\nmove -2 0.1\nwait 1\nshow \"" + Body + "Head/Face/Mouth/Open State\"\nup -2 0.1\nwait 0.1\nshow " + Body + "Head/Face/Mouth\n"
                + "show \"" + Body + "Head/Face/Mouth/Eating Animation\"\nshow Room/Soup\nwait 2\nshow Room/Soup\n", extra);
            Assert.Contains("Stand State: active at (-6.00, -2.00, -45.00)", output);
            // The chef lands at (-2, -0.5) on the chair with a drop sound, and its Sit State must
            // be the very next line logged.
            Assert.Contains("Room/Chef: active at (-2.00, -0.50, 2.90) in Chair | sound Audio/character drop playing\nRoom/Chef/Body/Torso/Sit State: active", output);
            Assert.Contains("Room/Tomato: active at (-3.00, -0.50, 2.80) in Slot\nRoom/Chef/Body/Hands/Left/Holding State: active", output);
            Assert.Contains("Mouth/Open State: active", output);
            Assert.Contains("Mouth: active at (-2.00, 0.10, 2.75) in Face | sound Audio/eating playing", output);
            // Right after feeding, the soup must read inactive, and the line just before it must
            // report the EatingAnimation animator.
            Assert.Contains("animator EatingAnimation\nRoom/Soup: inactive", output);
            // After the 2-second wait the soup is active again at its declared start of (1, 1, 2).
            Assert.EndsWith("Room/Soup: active at (1.00, 1.00, 2.00) in Room\n", output);
        }

        /// <summary>
        /// The waiter has a body, torso states and three IOCharacterState children but no Head,
        /// Face or Mouth. That checks a character can be picked and seated without the mouth parts
        /// the chef test uses.
        /// </summary>
        [Fact]
        public void CharacterWithoutAMouthIsPickedAndSits()
        {
            string extra = "object Room/Waiter IOCharacter\nset Room/Waiter Transform.localPosition 6,-2,2\nset Room/Waiter BoxCollider2D.size 1.5,3\nobject Room/Waiter/Body\n"
                + "object Room/Waiter/Body/Torso\nobject \"Room/Waiter/Body/Torso/Sit State\"\nobject \"Room/Waiter/Body/Torso/Stand State\"\n"
                + "object Room/Waiter/Default IOCharacterState\nobject Room/Waiter/Sitting IOCharacterState\nobject Room/Waiter/Sleeping IOCharacterState\n";
            string output = Play(Drag("6 -2", "-2 -2") + "show Room/Waiter\n", extra);
            // The waiter ends at the same chair seat, (-2, -0.5, 2.9), as the chef in
            // CharacterSitsHoldsAndEats, even though it was dropped at y -2.
            Assert.Contains("Room/Waiter: active at (-2.00, -0.50, 2.90) in Chair", output);
        }

        [Fact]
        public void MeatOnAPotatoMakesANonVegDish()
        {
            string extra = "object Room/Meat IOMeat\nset Room/Meat Transform.localPosition -6,2,2\nset Room/Meat BoxCollider2D.size 0.6,0.4\n"
                + "object Room/Potato IOPotato\nset Room/Potato Transform.localPosition -3,3,2\nset Room/Potato BoxCollider2D.size 0.5,0.5\n";
            // The meat is dragged from (-6, 2) onto the potato at (-3, 3.1). The state is read
            // once right away and once 4.5 seconds later.
            string output = Play(Drag("-6 2", "-3 3.1") + "show NonVegFood(Clone)\nshow Room/Meat\nwait 4.5\nshow Room/Meat\nshow Room/Potato\n", extra);
            // Right after the drop, a NonVegFood clone sits at the potato's position and the meat
            // is reported at (-3, -25, 10).
            Assert.Contains("NonVegFood(Clone): active at (-3.00, 3.00, 2.00) in scene\nRoom/Meat: active at (-3.00, -25.00, 10.00)", output);
            // After the wait, both ingredients are back at their declared x and y: the meat at
            // (-6, 2) and the potato at (-3, 3).
            Assert.EndsWith("Room/Meat: active at (-6.00, 2.00, 7.80) in scene\nRoom/Potato: active at (-3.00, 3.00, 8.75) in scene\n", output);
        }

        [Fact]
        public void KnifeSlicesTheFishOnThePad()
        {
            string extra = "object Room/Fish IOFish\nset Room/Fish Transform.localPosition -6,2,2\nset Room/Fish BoxCollider2D.size 0.8,0.4\n"
                + "object Room/Pad IOChoppingPad\nset Room/Pad Transform.localPosition 0,2,3\nset Room/Pad BoxCollider2D.size 2,0.3\n"
                + "object Room/Slices\nobject Room/Knife IOKnife\nset Room/Knife Transform.localPosition 6,3,2\nset Room/Knife BoxCollider2D.size 0.3,1\n"
                + "object Room/Knife/Blade Animator\nset Room/Knife IOKnife.spawn @Room/Slices\nobject FishSlice BoxCollider2D\nset FishSlice BoxCollider2D.size 0.8,0.3\nasset FishSlice FishSlice\n";
            // The fish is placed on the pad first. The knife is then pressed at its own spot (6,
            // 3) and swept to (0.3, 2.4), and the blade is read both during the stroke and a
            // second later.
            string output = Play(Drag("-6 2", "0 2.1") + "show Room/Fish\ndown 6 3\nmove 0.3 2.4\nwait 0.2\nshow Knife\nwait 1\nshow Room/Slices/FishSlice(Clone)\n"
                + "show Room/Slices/FishSlice(Clone)/Fish\nshow Knife/Blade\n", extra);
            Assert.Contains("Room/Fish: active at (0.00, 2.20, 3.00) in Pad", output);
            // While held, the knife reads turned 40 degrees about z, and its position is not the
            // pointer's (0.3, 2.4).
            Assert.Contains("Knife: active at (0.75, 2.45, -45.00) turned (-0.00, 0.00, 40.00) in scene", output);
            // The slice is cloned under Room/Slices, because the knife's spawn field points there.
            // It takes the fish's pad position (0, 2.2, 3), and its Fish child starts inactive.
            Assert.Contains("Room/Slices/FishSlice(Clone): active at (0.00, 2.20, 3.00) in Slices\nRoom/Slices/FishSlice(Clone)/Fish: inactive", output);
            Assert.EndsWith("in Knife | animator KnifeEffect\n", output);
        }

        [Fact]
        public void KnifeGoesBackToItsStartRotationAndTiltsOnEachHold()
        {
            // The knife starts with a z rotation of 10, unlike the knife in
            // KnifeSlicesTheFishOnThePad, which starts at 0.
            string extra = "object Room/Knife IOKnife\nset Room/Knife Transform.localPosition 6,3,2\nset Room/Knife Transform.eulerAngles 0,0,10\n"
                + "set Room/Knife BoxCollider2D.size 0.3,1\nobject Room/Knife/Blade Animator\n";
            string output = Play("down 6 3\nwait 0.1\nup 6 3\nwait 0.1\nshow Knife\ndown 6 3\nwait 0.1\nshow Knife\n", extra);
            // After a full press and release, the rotation reads 10 again, the starting value.
            Assert.Contains("Knife: active at (6.00, 3.00, 8.48) turned (-0.00, 0.00, 10.00) in scene\n", output);
            // On the second hold the rotation reads 50: the starting 10 plus the 40 seen on a
            // knife that starts at 0. So the tilt is measured from the start rotation, not set to
            // a fixed angle.
            Assert.EndsWith("Knife: active at (6.00, 3.00, -45.00) turned (-0.00, 0.00, 50.00) in scene\n", output);
        }

        [Fact]
        public void StoveCooksThePotAndSmokesTheStovePot()
        {
            string extra = "object Room/StovePot IOStovePot\nset Room/StovePot Transform.localPosition 3,-4,2\nset Room/StovePot BoxCollider2D.size 1.2,0.6\n"
                + "object Room/StovePot/StovePotSmoke\n";
            // Four drags in order: pot onto the stove, pot back off, stove pot onto the stove,
            // stove pot back off. Each drag is followed by the shows that check it.
            string output = Play(Drag("0 -4", "-3 2.4") + "show Room/Stove\nshow Room/Pot\n" + Drag("-3 2.7", "0 -4") + "show Room/Stove\nshow Room/Pot\n"
                + Drag("3 -4", "-3 2.4") + "show Room/Stove\nshow Room/StovePot/StovePotSmoke\n" + Drag("-3 2.8", "3 -4") + "show Room/StovePot/StovePotSmoke\n", extra);
            // While the pot is on the stove, the stove sprite must be stove_on, and the pot must
            // play the cooking sound and run CoockingPotAnimation.
            Assert.Contains("Room/Stove: active at (-3.00, 2.00, 4.00) in Room | sprite Sprites/stove_on\n"
                + "Room/Pot: active at (-3.00, 2.80, 3.90) in Stove | sound Audio/cooking playing | animator CoockingPotAnimation", output);
            // After the pot is lifted off, the stove shows stove_off and the pot's animator is
            // back to Idle.
            Assert.Contains("sprite Sprites/stove_off\nRoom/Pot: active at (-0.00, -3.90, 1.80) in scene | animator Idle", output);
            Assert.Contains("sprite Sprites/stove_on\nRoom/StovePot/StovePotSmoke: active", output);
            // Once the stove pot is back at (3, -4), its smoke child is inactive again.
            Assert.EndsWith("Room/StovePot/StovePotSmoke: inactive at (3.00, -4.00, 1.70) in StovePot\n", output);
        }

        [Fact]
        public void EggInTheStovePotMakesAnOmelette()
        {
            string extra = "object Room/StovePot IOStovePot\nset Room/StovePot Transform.localPosition 3,-4,2\nset Room/StovePot BoxCollider2D.size 1.2,0.6\n"
                + "object Room/StovePot/StovePotSmoke\nobject Room/Egg IOEgg\nset Room/Egg Transform.localPosition -6,2,2\nset Room/Egg BoxCollider2D.size 0.3,0.4\n"
                + "object OmletFood IOFood\nset OmletFood BoxCollider2D.size 0.8,0.2\nasset OmletFood OmletFood\n";
            // The egg is dropped just above the stove pot at (3, -3.7). The show 0.5 seconds later
            // reads the egg, the omelette clone and the smoke clone.
            string output = Play(Drag("-6 2", "3 -3.7") + "show Room/Egg\nwait 0.5\nshow Room/Egg\nshow Room/StovePot/OmletFood(Clone)\nshow Room/StovePot/Smoke(Clone)\n", extra);
            // The egg first rests in the stove pot at (3, -3.8), then is reported at (3, -25, 10)
            // after the wait.
            Assert.Contains("Room/Egg: active at (3.00, -3.80, 2.00) in StovePot\nRoom/Egg: active at (3.00, -25.00, 10.00)", output);
            // The omelette clone is parented under StovePot, which is why the show path runs
            // through Room/StovePot.
            Assert.Contains("Room/StovePot/OmletFood(Clone): active at (3.00, -3.90, 2.00) in StovePot", output);
            Assert.Contains("Room/StovePot/Smoke(Clone): active at (3.00, -4.00, 2.00) in StovePot | animator foodmakingSmoke", output);
        }

        [Fact]
        public void OvenTakesFoodOnlyWhileOpenAndHoldsItWhileClosed()
        {
            // Sequence: fish dropped while the oven is closed, tap to open, fish put in, tap to
            // close, attempt to drag it out, tap to open, drag it out. Each tap is at (0.8, 3.5)
            // and is followed by a short wait.
            string output = Play(Drag("-6 2", "1.2 3") + "show Room/Fish\ntap 0.8 3.5\nwait 0.1\nshow Room/Oven/open\n" + Drag("1.5 3", "0 3") + "show Room/Fish\n"
                + "show Room/Oven/Fog\ntap 0.8 3.5\nwait 0.1\n" + Drag("0 2.45", "-4 -2") + "show Room/Fish\ntap 0.8 3.5\nwait 0.1\n" + Drag("0 2.45", "-4 -2") + "show Room/Fish\n", Oven);
            // The first drop, made before any tap, leaves the fish in the scene at (1.2, 3), not
            // in the oven.
            Assert.Contains("Room/Fish: active at (1.20, 3.00, 8.80) in scene", output);
            Assert.Contains("Room/Fish: active at (0.00, 2.45, 3.90) in Oven\nRoom/Oven/Fog: active", output);
            // A split count of 3 means this line appears exactly twice: once after the fish goes
            // in, and once after the drag attempt made while the oven is closed.
            Assert.Equal(3, output.Split("Room/Fish: active at (0.00, 2.45, 3.90) in Oven\n").Length);
            // Only after the oven is reopened does the last drag free the fish to (-4, -2).
            Assert.EndsWith("Room/Fish: active at (-4.00, -2.00, 3.80) in scene\n", output);
        }

        [Fact]
        public void OvenRefusesMeat()
        {
            string extra = "object Room/Meat IOMeat\nset Room/Meat Transform.localPosition -5,4,2\nset Room/Meat BoxCollider2D.size 0.6,0.4\n";
            // The oven is opened before the drag, so the refusal comes from the meat itself, not
            // from a closed door.
            string output = Play("tap 0.8 3.5\nwait 0.1\n" + Drag("-5 4", "0 3") + "show Room/Meat\n", Oven + extra);
            Assert.DoesNotContain("Meat handled By Oven", output);
            // The refused meat stays where it was dropped, at (0, 3), parented to the scene.
            Assert.EndsWith("Room/Meat: active at (-0.00, 3.00, 8.80) in scene\n", output);
        }

        [Fact]
        public void FoodTakenOutOfTheOvenStaysFreeWhenTheDoorCloses()
        {
            // The fish is put in the open oven and taken out to (-4, -2). The door is then tapped
            // shut and the fish is dragged again; it must move freely to (-6, -4).
            string output = Play("tap 0.8 3.5\nwait 0.1\n" + Drag("-6 2", "0 3") + Drag("0 2.45", "-4 -2") + "tap 0.8 3.5\nwait 0.1\n" + Drag("-4 -2", "-6 -4") + "show Room/Fish\n", Oven);
            Assert.EndsWith("Room/Fish: active at (-6.00, -4.00, 1.80) in scene\n", output);
        }

        [Fact]
        public void FridgeDoorOpensAndCloses()
        {
            string extra = "object Room/Fridge IOSimpleTap\nset Room/Fridge Transform.localPosition 6,3,4\nset Room/Fridge BoxCollider2D.size 2,2\nobject Room/Fridge/open\nobject Room/Fridge/close\n";
            // Shows open before any tap, then taps twice, reading both children after the first
            // tap and open after the second.
            string output = Play("show Room/Fridge/open\ntap 6 3\nwait 0.1\nshow Room/Fridge/open\nshow Room/Fridge/close\ntap 6 3\nwait 0.1\nshow Room/Fridge/open\n", extra);
            // The log must begin with the open and close lines, logged before the first show.
            Assert.StartsWith("open\nclose\nRoom/Fridge/open: inactive at (6.00, 3.00, 4.00) in Fridge\n", output);
            // The first tap logs "is on valueFalse" and turns the open child active.
            Assert.Contains("is on valueFalse\nRoom/Fridge/open: active", output);
            Assert.Contains("Room/Fridge/close: inactive", output);
            // The second tap logs "is on valueTrue" and hides the open child again.
            Assert.EndsWith("is on valueTrue\nRoom/Fridge/open: inactive at (6.00, 3.00, 4.00) in Fridge\n", output);
        }

        [Fact]
        public void SaltAndSauceTiltPlayAndStraighten()
        {
            // Both assets are declared. The clone for the sauce is named after its object,
            // SauceFlow, not after its asset key, SauceAnimation. The soup is the pour target at
            // (1, -4).
            string extra = "object Salt Animator\nasset Salt Salt\nobject SauceFlow Animator\nasset SauceAnimation SauceFlow\n"
                + "object Room/Shaker IOSaltSprinkler\nset Room/Shaker Transform.localPosition -6,2,2\nset Room/Shaker BoxCollider2D.size 0.3,0.6\n"
                + "set Room/Shaker IOSaltSprinkler.rotate 0,0,150\nobject Room/Shaker/Sound AudioSource\nset Room/Shaker/Sound AudioSource.clip Audio/salt\nset Room/Shaker/Sound AudioSource.loop true\n"
                + "object Room/Sauce IOSauceBottle\nset Room/Sauce Transform.localPosition -4,2,2\nset Room/Sauce BoxCollider2D.size 0.4,0.8\nset Room/Sauce IOSauceBottle.rotate 0,0,180\n"
                + "object Room/Sauce/LidCollider BoxCollider2D\nset Room/Sauce/LidCollider Transform.localPosition 0,0.5,0\nset Room/Sauce/LidCollider BoxCollider2D.size 0.2,0.2\n"
                + "object Room/Sauce/KetchupSound AudioSource\nset Room/Sauce/KetchupSound AudioSource.clip Audio/ketchup\nset Room/Sauce/KetchupSound AudioSource.loop true\n"
                + "object Room/Soup IOFood\nset Room/Soup Transform.localPosition 1,-4,2\nset Room/Soup BoxCollider2D.size 1,0.5\n";
            // The shaker is pressed in place and released. The sauce is pressed at (-4, 2) and
            // moved twice before release, with shows during and after each hold.
            string output = Play("down -6 2\nwait 0.1\nshow Shaker\nshow Shaker/Sound\nshow Shaker/Salt(Clone)\nup -6 2\nwait 0.5\nshow Shaker\nshow Shaker/Sound\n"
                + "down -4 2\nmove 0 -4\nwait 0.5\nshow Sauce\nshow Sauce/KetchupSound\nmove 1 -3.4\nwait 1\nshow Sauce/KetchupSound\nshow Sauce/SauceFlow(Clone)\nup 1 -3.4\nwait 0.5\nshow Sauce\n", extra);
            // While pressed, the shaker turns to its rotate value of 150 about z, and its looping
            // Sound child is active.
            Assert.Contains("Shaker: active at (-6.00, 2.00, -45.00) turned (-0.00, 0.00, 150.00) in scene\nShaker/Sound: active", output);
            Assert.Contains("sound Audio/salt looping\nShaker/Salt(Clone): active at (-6.00, 2.00, -45.00) in Shaker | animator SaltAnimation", output);
            // After release, the shaker line has no turned part and its sound child is inactive.
            Assert.Contains("Shaker: active at (-6.00, 2.00, 7.67) in scene\nShaker/Sound: inactive", output);
            Assert.Contains("Sauce: active at (-0.00, -3.99, -45.00) turned (-0.00, 0.00, 180.00) in scene", output);
            // The flow clone is placed at the pointer's (1, -3.4), under the bottle, and carries
            // the bottle's 180-degree turn.
            Assert.Contains("Sauce/SauceFlow(Clone): active at (1.00, -3.40, -45.00) turned (-0.00, 0.00, 180.00) in Sauce | animator SauceAnim", output);
            // After release, the bottle stays where it was let go, at (1, -3.4), with no turn
            // listed.
            Assert.EndsWith("Sauce: active at (1.00, -3.40, 2.20) in scene\n", output);
        }

        [Fact]
        public void JuicerMakesGlassesOfTheFruitsColour()
        {
            string extra = "object Room/Juicer IOMixerPot\nset Room/Juicer Transform.localPosition 0,2,4\nset Room/Juicer BoxCollider2D.size 1.5,1.5\n"
                + "object Room/Apple IOFruit\nset Room/Apple Transform.localPosition -6,2,2\nset Room/Apple BoxCollider2D.size 0.5,0.5\nset Room/Apple IOFruit.fruitJuiceColor 1,0,0,1\n";
            // The apple, whose juice colour is red, is dropped onto the juicer at (0, 2). The
            // juice glass's filler is read 0.6 seconds later; then the juicer is tapped and the
            // apple is read after a further 7 seconds.
            string output = Play(Drag("-6 2", "0 2") + "show Room/Apple\nwait 0.6\nshow Room/Juicer/JuiceGlass/filler\ntap 0 2.5\nwait 2\nshow Room/Juicer/JuiceGlass\n"
                + "wait 5\nshow Room/Apple\n", extra);
            Assert.Contains("Room/Apple: active at (-0.00, -25.00, 10.00) in scene", output);
            // The filler takes the apple's fruitJuiceColor, (1, 0, 0, 1).
            Assert.Contains("Room/Juicer/JuiceGlass/filler: active at (0.00, -0.15, 3.00) in JuiceGlass | sprite none RGBA(1.000, 0.000, 0.000, 1.000)", output);
            // The tap must log "on tap mixer pot" followed at once by a juiceColor of (1, 0.5, 0,
            // 1), which differs from the apple's red.
            Assert.Contains("on tap mixer pot\njuiceColor = RGBA(1.000, 0.500, 0.000, 1.000)", output);
            // By the end, the apple is back at its declared (-6, 2).
            Assert.EndsWith("Room/Apple: active at (-6.00, 2.00, 7.75) in scene\n", output);
        }

        [Fact]
        public void JuiceMachineStandsTheGlassAndFillsItYellow()
        {
            string extra = Glass + "object Room/Machine IOJuiceMachine SpriteRenderer\nset Room/Machine Transform.localPosition 0,2,4\nset Room/Machine BoxCollider2D.size 1.5,2\n"
                + "set Room/Machine IOJuiceMachine.baseLine 0,-0.8,-0.1\nset Room/Machine IOJuiceMachine.defaultLED Sprites/led_off\nset Room/Machine IOJuiceMachine.greenLED Sprites/led_green\n"
                + "object Room/Machine/Pour IOOnTapAnimation\nset Room/Machine/Pour Transform.localPosition 0,2,0\nset Room/Machine IOJuiceMachine.juiceAnimation @Room/Machine/Pour\n";
            // The glass is dropped under the machine at (0, 1.5), and the machine is tapped at (0,
            // 2.7). The shows 1.2 seconds later read the LED sprite, the pour child and the
            // filler.
            string output = Play(Drag("-6 3", "0 1.5") + "show Room/Glass\nshow Room/Machine\ntap 0 2.7\nwait 1.2\nshow Room/Machine\nshow Room/Machine/Pour\nshow Room/Glass/filler\n", extra);
            Assert.Contains("Room/Glass: active at (0.00, 1.60, 3.90) in Machine", output);
            // The green LED line must be logged just before the machine's later line, which shows
            // led_off again.
            Assert.Contains("sprite Sprites/led_green\nRoom/Machine: active at (0.00, 2.00, 4.00) in Room | sprite Sprites/led_off", output);
            // The pour child's local offset (0, 2, 0) plus the machine's (0, 2, 4) gives the
            // expected world position (0, 4, 4).
            Assert.Contains("Room/Machine/Pour: active at (0.00, 4.00, 4.00) in Machine | animator Entry triggered isClicked", output);
            Assert.EndsWith("in Glass | sprite none RGBA(1.000, 0.922, 0.016, 1.000)\n", output);
        }

        [Fact]
        public void WaterTapFillsAGlassUnderItOrDraggedOverIt()
        {
            string extra = Glass + "object Room/Glass2 IOGlass\nset Room/Glass2 Transform.localPosition -4,3,2\nset Room/Glass2 BoxCollider2D.size 0.5,0.8\nobject Room/Glass2/filler SpriteRenderer\n" + Tap;
            // The first glass is dropped at (0, 2.6) under the tap before the tap is turned on.
            // The second glass is pressed at (-4, 3) and held over the tap for 1.5 seconds while
            // the water runs. A final tap turns the water off.
            string output = Play(Drag("-6 3", "0 2.6") + "show Room/Glass/filler\ntap 0 3.6\nwait 1.2\nshow Room/Tap/water\nshow Room/Glass/filler\ndown -4 3\nmove 0.2 2.6\nwait 1.5\nup 0.2 2.6\nwait 0.1\n"
                + "show Room/Glass2/filler\ntap 0 3.6\nwait 0.1\nshow Room/Tap/water\n", extra);
            // Before any water, the filler's colour is fully transparent black, (0, 0, 0, 0).
            Assert.Contains("Room/Glass/filler: active at (-0.00, 2.60, 8.20) in Glass | sprite none RGBA(0.000, 0.000, 0.000, 0.000)\n", output);
            Assert.Contains("Room/Tap/water: active", output);
            Assert.Contains("in Glass | sprite none RGBA(0.000, 0.000, 1.000, 1.000)", output);
            // The second glass, held under the running water, ends up blue like the first.
            Assert.Contains("in Glass2 | sprite none RGBA(0.000, 0.000, 1.000, 1.000)\n", output);
            // The last tap switches the water child off.
            Assert.EndsWith("Room/Tap/water: inactive at (0.00, 3.00, 3.00) in Tap\n", output);
        }

        [Fact]
        public void TurningTheTapOffFillsNothing()
        {
            string extra = "object Room/Jug IOLiquidCarrier\nset Room/Jug Transform.localPosition -6,3,2\nset Room/Jug BoxCollider2D.size 0.5,0.8\nobject Room/Jug/filler SpriteRenderer\n" + Tap;
            // The first tap turns the water on before the jug arrives, so the tap after the drop
            // turns it off again.
            string output = Play("tap 0 3.6\nwait 0.1\n" + Drag("-6 3", "0 2.6") + "tap 0 3.6\nwait 1.5\nshow Room/Jug/filler\n", extra);
            // After 1.5 seconds the jug's filler is still (0, 0, 0, 0), so nothing was filled.
            Assert.EndsWith("in Jug | sprite none RGBA(0.000, 0.000, 0.000, 0.000)\n", output);
        }

        /// <summary>
        /// A pouring bottle at (2, 2, 2) with a green liquidColor, a 120-degree rotate value and a
        /// lid collider 0.6 above its centre. It also declares the Waterfall asset that the pour
        /// uses.
        /// </summary>
        private const string Bottle = "object Waterfall\nasset waterfall Waterfall\nobject Room/Bottle IORotateBottle\nset Room/Bottle Transform.localPosition 2,2,2\n"
            + "set Room/Bottle BoxCollider2D.size 0.4,1\nset Room/Bottle IORotateBottle.liquidColor 0,1,0,1\nset Room/Bottle IORotateBottle.rotate 0,0,120\n"
            + "object Room/Bottle/LidCollider BoxCollider2D\nset Room/Bottle/LidCollider Transform.localPosition 0,0.6,0\nset Room/Bottle/LidCollider BoxCollider2D.size 0.2,0.2\n";

        [Fact]
        public void BottlePoursItsColourIntoAGlass()
        {
            // The bottle is pressed at (2, 2) and held at (-5.8, 3). That point lies inside the
            // glass's box, which spans x from -6.25 to -5.75. The shows are read after 2 seconds
            // of holding.
            string output = Play("down 2 2\nmove -5.8 3\nwait 2\nshow Bottle\nshow Bottle/Sound\nshow Room/Glass/filler\nup -5.8 3\nwait 0.5\nshow Bottle\n", Glass + Bottle);
            Assert.Contains("Bottle: active at (-5.80, 3.00, -45.00) turned (-0.00, 0.00, 120.00) in scene", output);
            Assert.Contains("in Bottle | sound Audio/WaterPour looping", output);
            // The filler takes the bottle's liquidColor, (0, 1, 0, 1).
            Assert.Contains("Room/Glass/filler: active at (-6.00, 3.00, 2.00) in Glass | sprite none RGBA(0.000, 1.000, 0.000, 1.000)", output);
            // After release, the bottle stays at (-5.8, 3) with no turn listed.
            Assert.EndsWith("Bottle: active at (-5.80, 3.00, 8.58) in scene\n", output);
        }

        [Fact]
        public void PouringBottleDroppedOnTheChairIsSeated()
        {
            string output = Play(Drag("2 2", "-2 -2") + "show Room/Bottle\n", Bottle);
            // The bottle is dropped at (-2, -2) and is seated under Chair at (-2, -1.58), not at
            // the drop point.
            Assert.EndsWith("Room/Bottle: active at (-2.00, -1.58, 2.90) in Chair\n", output);
        }

        [Fact]
        public void PlatesSeatFoodOnTheirBaseline()
        {
            string extra = "object Room/Plate IOPlate\nset Room/Plate Transform.localPosition 0,-4,3\nset Room/Plate BoxCollider2D.size 1.6,0.4\nset Room/Plate IOPlate.baseLine 0,0.2,-0.1\n"
                + "object Room/Core IOPlateCore\nset Room/Core Transform.localPosition 0,3,4\nset Room/Core BoxCollider2D.size 1.6,0.4\nset Room/Core IOPlateCore.baseLine 0,0.2,-0.1\n"
                + "object Room/Fish IOFish\nset Room/Fish Transform.localPosition -6,2,2\nset Room/Fish BoxCollider2D.size 0.8,0.4\n";
            // The fish is dropped onto the plate. The brinjal is dragged from (5, 0) onto the
            // core.
            string output = Play(Drag("-6 2", "0 -3.9") + "show Room/Fish\n" + Drag("5 0", "0 3") + "show Room/Brinjal\n", extra);
            // The expected (0, -3.80, 2.90) equals the plate's (0, -4, 3) plus its baseLine (0,
            // 0.2, -0.1).
            Assert.Contains("Room/Fish: active at (0.00, -3.80, 2.90) in Plate\n", output);
            // Likewise, (0, 3.20, 3.90) equals the core's (0, 3, 4) plus the same baseLine.
            Assert.EndsWith("Room/Brinjal: active at (0.00, 3.20, 3.90) in Core\n", output);
        }

        [Fact]
        public void BinTrashesFoodThatComesBackAndItsLidClosesIt()
        {
            string extra = "object Room/Bin IODustbin\nset Room/Bin Transform.localPosition 6,3,3\nset Room/Bin BoxCollider2D.size 1.5,1.5\nset Room/Bin IODustbin.baseLine 0,0.75,-0.1\n"
                + "object Room/Lid IODustbinTop\nset Room/Lid Transform.localPosition -6,3,3\nset Room/Lid BoxCollider2D.size 1.6,0.3\n";
            // Order: tomato dropped on the bin, wait for it to come back, lid dragged onto the
            // bin, tomato dropped there again, lid dragged away, tomato dropped a third time.
            string output = Play("down 3 0\nmove 6 3\nwait 1\nup 6 3\nwait 0.1\nshow Room/Bin\nwait 5\nshow Room/Tomato\n" + Drag("-6 3", "6 3.8") + Drag("3 0", "5.1 3")
                + "show Room/Tomato\n" + Drag("6 3.9", "0 3") + Drag("5 3", "5.1 3") + "show Room/Tomato\n", extra);
            // Trashing plays the trash sound on the bin.
            Assert.Contains("Room/Bin: active at (6.00, 3.00, 3.00) in Room | sound Audio/trash playing\n", output);
            // Five seconds after trashing, the tomato is back at its starting x and y, (3, 0).
            Assert.Contains("Room/Tomato: active at (3.00, 0.00, 2.88) in scene\n", output);
            // With the lid on the bin, the tomato dropped at (5.1, 3) stays in the scene instead
            // of being trashed.
            Assert.Contains("Room/Tomato: active at (5.10, 3.00, 8.75) in scene\n", output);
            // A split count of 3 means two handling lines: the first drop and the drop made after
            // the lid was moved away.
            Assert.Equal(3, output.Split("Tomato handled By Bin").Length);
            Assert.EndsWith("-25.00, 10.00) in scene\n", output);
        }

        [Fact]
        public void TappedThingsShowTheirChange()
        {
            string extra = "object Room/TV IOTV\nset Room/TV Transform.localPosition -6,4,4\nobject Room/TV/Video\nset Room/TV IOTV.videoPlayer @Room/TV/Video\n"
                + "object Room/Speaker IOSpeaker\nset Room/Speaker Transform.localPosition -4,4,4\nset Room/Speaker IOSpeaker.audioClips [Audio/song0 Audio/song1 Audio/song2]\n"
                + "object Room/Speaker/open\nobject Room/Light IOLight\nset Room/Light Transform.localPosition -2,4,4\nobject Room/Light/Bulb SpriteRenderer\n"
                + "set Room/Light IOLight.colors [1,1,1 1,0,0 0,1,0 0,0,1 1,1,0 0,1,1]\nobject Room/Candle IOCandle SpriteRenderer\nset Room/Candle Transform.localPosition 0,4,4\n"
                + "set Room/Candle IOCandle.on Sprites/candle_on\nset Room/Candle IOCandle.off Sprites/candle_off\nobject Room/Candle/Flame Animator\n"
                + "object Room/Picture IOSpriteChange SpriteRenderer\nset Room/Picture Transform.localPosition 2,4,4\nset Room/Picture IOSpriteChange.sprites [Sprites/pic0 Sprites/pic1]\n"
                + "object Room/Bell IOOnTapAnimation AudioSource\nset Room/Bell Transform.localPosition 4,4,4\nset Room/Bell AudioSource.clip Audio/bell\n";
            // Taps each device in turn, waiting after every tap: TV; speaker three times; light
            // twice, with bulb reads before and between; candle; picture; bell.
            string output = Play("tap -6 4\nwait 0.1\nshow Room/TV\nshow Room/TV/Video\ntap -4 4\nwait 0.1\nshow Room/Speaker/open\ntap -4 4\nwait 0.1\ntap -4 4\nwait 0.1\n"
                + "show Room/Speaker\nshow Room/Speaker/open\nwait 1\nshow Room/Light/Bulb\nwait 1\nshow Room/Light/Bulb\ntap -2 4\nwait 1.5\nshow Room/Light/Bulb\ntap -2 4\nwait 0.1\n"
                + "show Room/Light/Bulb\ntap 0 4\nwait 0.1\nshow Room/Candle\nshow Room/Candle/Flame\ntap 2 4\nwait 0.1\nshow Room/Picture\ntap 4 4\nwait 0.1\nshow Room/Bell\n", extra);
            Assert.Contains("Room/TV: active at (-6.00, 4.00, 4.00) in Room | sound Audio/tv on and off playing\nRoom/TV/Video: active", output);
            Assert.Contains("Room/Speaker/open: active", output);
            // After the third speaker tap, song0 plays and the open child becomes inactive.
            Assert.Contains("sound Audio/song0 playing\nRoom/Speaker/open: inactive", output);
            // The four bulb lines must appear one after another in this order: blue, cyan, red,
            // green. Blue ends the line just before this match. The first two come from timed
            // waits; the last two follow the two taps on the light.
            Assert.Contains("RGBA(0.000, 0.000, 1.000, 1.000)\nRoom/Light/Bulb: active at (-2.00, 4.00, 4.00) in Light | sprite none RGBA(0.000, 1.000, 1.000, 1.000)\n"
                + "Room/Light/Bulb: active at (-2.00, 4.00, 4.00) in Light | sprite none RGBA(1.000, 0.000, 0.000, 1.000)\n"
                + "Room/Light/Bulb: active at (-2.00, 4.00, 4.00) in Light | sprite none RGBA(0.000, 1.000, 0.000, 1.000)\n", output);
            // A single candle tap plays the click sound and shows the candle_off sprite, and the
            // Flame child's CandleAnimation is active.
            Assert.Contains("sound Audio/candle click playing | sprite Sprites/candle_off\nRoom/Candle/Flame: active at (0.00, 4.00, 9.50) in Candle | animator CandleAnimation", output);
            Assert.Contains("sound Audio/selected object picking and frame change sound playing | sprite Sprites/pic1", output);
            // The bell has no other fields, so this checks that IOOnTapAnimation triggers
            // isClicked and plays the AudioSource clip of its own object.
            Assert.EndsWith("animator Entry triggered isClicked | sound Audio/bell playing\n", output);
        }

        [Fact]
        public void LightWithThreeColoursBlinksThroughTheLastTwo()
        {
            // Only three colours are listed, and no Light position is set.
            string extra = "object Room/Light IOLight\nobject Room/Light/Bulb SpriteRenderer\nset Room/Light IOLight.colors [1,1,1 1,0,0 0,1,0]\n";
            string output = Play("wait 0.7\nshow Room/Light/Bulb\nwait 0.7\nshow Room/Light/Bulb\n", extra);
            // The {2} and the anchors require exactly two bulb lines. The alternation allows only
            // "1.000, 0.000, 0.000, 1.000" or "0.000, 1.000, 0.000, 1.000", so every read must be
            // red or green and never the first colour, white.
            Assert.Matches(@"^(Room/Light/Bulb: active .* RGBA\((1\.000, 0|0\.000, 1)\.000, 0\.000, 1\.000\)\n){2}$", output);
        }

        [Fact]
        public void SceneSwitchActivatesItsRoomAndMovesTheParcelsThere()
        {
            // Room2 sits at (40, 0) with its own camera, ground and a Spawn point at local (0, -7,
            // 0). The switch's targetScene and spawnPoint fields point at Room2 and that Spawn.
            string extra = "object Room2 InteractiveSystem\nset Room2 Transform.localPosition 40,0,0\nset Room2 BoxCollider2D.size 16,10\nset Room2 InteractiveSystem.Camera @Camera\n"
                + "object Room2/Ground IEMainGround\nset Room2/Ground Transform.localPosition 0,-3,5\nset Room2/Ground BoxCollider2D.size 16,4\n"
                + "set Room2 InteractiveSystem.mainGround @Room2/Ground\nobject Room2/Spawn\nset Room2/Spawn Transform.localPosition 0,-7,0\n"
                + "object Room/Switch IOSceneSwitch\nset Room/Switch IOSceneSwitch.targetScene @Room2\nset Room/Switch IOSceneSwitch.spawnPoint @Room2/Spawn\n";
            // SendParcel is called with the tomato before Switch, and the rooms and the tomato are
            // read after a 1-second wait.
            string output = Play("call Room/Switch IOSceneSwitch.SendParcel @Room/Tomato\ncall Room/Switch IOSceneSwitch.Switch\nwait 1\nshow Room\nshow Room2\nshow Room/Tomato\n", extra);
            // The analytics line must be followed directly by Room going inactive and Room2
            // becoming active.
            Assert.Contains("Analytics: Restaurant: Switch Scene | Scene | Room2\nRoom: inactive at (0.00, 0.00, 0.00) in scene\nRoom2: active", output);
            // The tomato is reparented under Room2 at (39.67, -4.75, 4.6).
            Assert.Contains("Room/Tomato: active at (39.67, -4.75, 4.60) in Room2", output);
        }
    }
}
