/*
 * Checks the checkout screen. Most tests read one shared example run with $1,000 cash that buys a
 * quad CPU, 8GB RAM and an OS licence. Other tests start their own runs to check the esports
 * delivery rows, dropped lines and short cash. Two tests build the shop in this process to check
 * the free-delivery cheat and the Remove button.
 */
using Xunit;

public class CheckoutTests
{
    /// <summary>
    /// The run starts once, when the class is first used, and every test that reads s_run shares
    /// it.
    /// </summary>
    private static readonly string s_run = ExampleRun.Run("checkout", "1000", "cpu_quad", "ram_8gb", "os_license");

    [Fact]
    public void CartLinesShowAndChangeTheirQuantity()
    {
        Assert.Contains("line: Processors | Quad Core CPU | $250 x 1 = $250 [+][-]", s_run);
        // This line appears after the CPU line's plus button takes it to two.
        Assert.Contains("line: Processors | Quad Core CPU | $250 x 2 = $500 [+][-]", s_run);
        Assert.Contains("line: Software | OS Licence | $100 x 1 = $100\n", s_run);
        Assert.Contains("item page: Quad Core 3.6GHz | 4 cores at 3.6 GHz | Four fast cores for work and play. | icon part", s_run);
    }

    [Fact]
    public void ChoosingADeliveryMarksOnlyThatRow()
    {
        Assert.Contains("delivery: Standard [selected, FREE] / Express ($50) / Next Day ($100)", s_run);
        // The total is 2 × $250 + $60 + $100 + $50 Express = $710, which $1,000 covers, so Buy is
        // enabled.
        Assert.Contains("delivery: Standard / Express ($50) [selected, $50] / Next Day ($100)\ntotal $710, cash $1,000, Buy enabled", s_run);
    }

    [Fact]
    public void BuyTakesTheCashAndHandsThePartsOn()
    {
        Assert.Contains("== after Buy\ndelivery", s_run);
        // Buying takes $1,000 − $710 = $290 in cash and leaves the chosen $50 delivery as the
        // total.
        Assert.Contains("total $50, cash $290, Buy disabled", s_run);
        // The CPU appears twice in the inventory, once for each unit bought.
        Assert.Contains("career: cash $290, inventory cpu_quad, cpu_quad, ram_8gb, os_license", s_run);
    }

    [Fact]
    public void ASavedComputerCardShowsItsCase()
    {
        Assert.Contains("saved computer card: Office PC | Tower Case | ATX mid tower with two fans | icon part", s_run);
    }

    [Fact]
    public void TheEsportsEditionHidesDeliveryRows()
    {
        // The esports edition hides Standard, and adding arena hides Express as well.
        Assert.Contains("delivery: (hidden) / Express ($50) / Next Day ($100)", ExampleRun.Run("checkout", "1000", "cpu_quad", "--esports"));
        Assert.Contains("delivery: (hidden) / (hidden) / Next Day ($100)", ExampleRun.Run("checkout", "1000", "cpu_quad", "--esports", "--arena"));
    }

    [Fact]
    public void ALineAtZeroIsDroppedAndShortCashRefusesBuy()
    {
        // Pressing minus on the last line (the CPU at quantity one) removes the line and leaves
        // the RAM at two.
        Assert.Contains("== after - on the last line\nline: Memory | 8GB RAM | $60 x 2 = $120 [+][-]\ndelivery", ExampleRun.Run("checkout", "1000", "ram_8gb", "cpu_quad"));
        // $100 is less than the $250 total, so Buy stays disabled and the career keeps its cash
        // and an empty inventory.
        string run = ExampleRun.Run("checkout", "100", "cpu_quad");
        Assert.Contains("total $250, cash $100, Buy disabled", run);
        Assert.Contains("career: cash $100, inventory \nsaved computer card", run);
    }

    [Fact]
    public void FreeDeliveryShowsFreeAndTheEsportsRowsFollowTheSwitch()
    {
        Program.Boot(GameMode.DLC_ESPORTS);
        new CareerStatus("Test", 500, default);
        Shop shop = CheckoutScreen.Build();
        DeliveryOptionRow express = shop.m_deliveryRow.m_delivery[1];
        Assert.Equal("Express ($50)", express.m_name.text);
        // The cheat is on for a single frame, and it takes effect on that frame's update.
        Shop.s_freeDeliveryCheat = true;
        Program.Frames();
        Shop.s_freeDeliveryCheat = false;
        Assert.Equal("Express", express.m_name.text);
        Assert.Equal(0.ToCash(), express.m_cost.text);
        // The next frame without the cheat restores the $50 cost.
        Program.Frames();
        Assert.Equal("$50", express.m_cost.text);
    }

    [Fact]
    public void RemoveDropsTheWholeLine()
    {
        Program.Boot();
        new CareerStatus("Test", 500, default);
        Shop shop = CheckoutScreen.Build();
        var entry = new ShopEntry("ram_8gb".GetPart());
        shop.AddItem(entry);
        // The plus button raises the quantity to two, yet Remove still drops the whole line and
        // the total becomes $0.
        Program.Click(CheckoutScreen.Lines(shop)[0].m_add);
        Program.Click(System.Array.Find(shop.m_checkoutContainer.GetComponentsInChildren<UnityEngine.UI.Button>(), b => b.name == "Remove"));
        Assert.Empty(CheckoutScreen.Lines(shop));
        Assert.Equal("$0", shop.m_finalRow.m_total.text);
    }
}
