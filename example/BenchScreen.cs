using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Working on a computer at the bench: a workshop with a player and a bench holding a case.
/// </summary>
public class BenchScreen
{
    public WorkshopController m_workshop;
    public WorkStation m_station;
    public Case m_case;
    public Camera m_camera;
    public PowerButton m_power;
    public Slot m_slot;
    public CableInstance m_cable;

    public static int Run(string[] args)
    {
        Program.Boot();
        BenchScreen s = Build(!args.Contains("--no-motherboard"));
        GameController.Get().m_waitingTutorial = "Press P to power the computer";
        Input.mousePosition = new Vector3(400, 300, 0);
        s.Print("the workshop opened");
        GameController.Get().SetState(new WorkingOnComputerStateBase(s.m_case, s.m_camera));
        Program.Frames();
        s.Print("entering the state");
        foreach (string key in args.Where(a => !a.StartsWith("--")))
        {
            KeyCode code = Enum.Parse<KeyCode>(key);
            Input.Press(code);
            Program.Frames();
            Input.mousePosition += new Vector3(50, 20, 0);
            Input.Release(code);
            Program.Frames();
            s.Print("pressing " + key);
        }
        GameController.Get().SetState(null);
        s.Print("leaving the state");
        return 0;
    }

    public static BenchScreen Build(bool motherboard)
    {
        var s = new BenchScreen();
        GameObject scene = Program.Root("Workshop");
        s.m_workshop = Program.Add<WorkshopController>(scene.transform, "WorkshopController");
        s.m_workshop.PlayerController = Program.Add<PlayerController>(scene.transform, "Player");
        s.m_workshop.PlayerController.transform.localPosition = new Vector3(2, 0, 3);
        WorkshopUI ui = Program.Add<WorkshopUI>(scene.transform, "WorkshopUI");
        ui.m_workingOnPCPanel = Program.Add<WorkingOnPCUI>(ui.transform, "WorkingOnPC");
        ui.m_workingOnPCPanel.powerOnButton = Program.Add<PowerButton>(ui.m_workingOnPCPanel.transform, "PowerOn");
        ui.m_workingOnPCPanel.powerOnButton.m_onLight = Program.Child(ui.m_workingOnPCPanel.powerOnButton.transform, "OnLight", false);
        ui.m_workingOnPCPanel.gameObject.SetActive(false);
        ui.m_jobStatusPanel = Program.Add<JobStatusUI>(ui.transform, "JobStatus");
        ui.m_jobStatusPanel.gameObject.SetActive(false);
        s.m_power = ui.m_workingOnPCPanel.powerOnButton;
        s.m_station = Program.Add<WorkStation>(scene.transform, "WorkStation");
        s.m_station.m_slot = Program.Add<BenchSlot>(s.m_station.transform, "BenchSlot");
        s.m_camera = Program.Add<Camera>(s.m_station.transform, "BenchCamera");
        s.m_camera.gameObject.AddComponent<CameraOrbit>();
        s.m_case = Program.Add<Case>(s.m_station.m_slot.transform, "Case");
        if (motherboard)
        {
            Program.Add<Motherboard>(s.m_case.transform, "Motherboard");
        }
        Program.Add<ComputerSim>(s.m_case.transform, "ComputerSim");
        s.m_slot = Program.Add<Slot>(s.m_case.transform, "RamSlot");
        s.m_slot.m_category = "RAM";
        s.m_slot.gameObject.AddComponent<PartInstanceContainer>();
        s.m_cable = Program.Add<CableInstance>(s.m_case.transform, "Cable");
        s.m_cable.m_end = Program.Add<Slot>(s.m_cable.transform, "CableEnd");
        scene.SetActive(true);
        Program.Frames();
        return s;
    }

    public void Print(string step)
    {
        Console.WriteLine("== after " + step);
        Console.WriteLine("player at " + m_workshop.PlayerController.transform.position + (m_workshop.PlayerController.m_teleported ? " (teleported)" : "")
            + "; working-on-PC panel " + Program.Shown(WorkshopUI.m_workingOnPC.gameObject) + "; power " + (m_power.m_onLight.activeSelf ? "on" : "off")
            + "; cursor " + (Cursor.visible ? "visible" : "hidden") + " at " + Input.mousePosition + "; job status " + Program.Shown(WorkshopUI.m_jobStatus.gameObject)
            + "; tutorial '" + GameController.Get().m_tutorialPrompt.text + "'");
    }
}
