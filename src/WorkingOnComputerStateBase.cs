/*
 * A base game state for working on a computer case through a workstation camera. Entering it
 * switches to that camera, shows the working-on-PC UI and parks the player controller; exiting
 * restores the player and hides the UI. Each tick toggles the job status panel, runs a delayed
 * selection clear, handles camera drags or else defers to the subclass's HandleInput, then syncs
 * the power button. All selection changes go through SetSelected, which normalises the chosen
 * object, clears highlights across the workstation and sets the tooltip.
 */
using I2.Loc;
using PCBS;
using UnityEngine;

public class WorkingOnComputerStateBase : State
{
    protected Case m_case;
    private bool m_showingBlocking;
    /// <summary>
    /// Passed to the newly selected object's SetSelected as its blocking flag, so a subclass can
    /// set it false to select without showing blockers.
    /// </summary>
    protected bool m_showBlockingOnSelection = true;
    protected UnityEngine.Camera m_camera;

    private Vector2 m_lastMousePosition;

    private Vector3 m_lastPlayerPosition;

    private int m_clearSelectionInFrames;

    protected ISelectable m_selected;

    protected WorkStation m_workStation;

    public WorkingOnComputerStateBase(Case caseC, UnityEngine.Camera camera)
    {
        m_case = caseC;
        m_camera = camera;

        // Kept here so SetSelected can search the whole workstation for selectables and blockers.
        m_workStation = m_camera.GetComponentInParent<WorkStation>();
    }

    public override GameState GetState()
    {
        return GameState.WorkingOnComputerStateBase;
    }

    public override void Tick()
    {
        ctrl.ShowWaitingTutorial();

        if (PCBSInput.m_toggleJobStatus.IsDown())
        {
            WorkshopController wc = WorkshopController.Get();
            WorkStation workStation = m_camera.GetComponentInParent<WorkStation>();

            if (wc)
            {
                wc.m_showJobStatusInSlot = !wc.m_showJobStatusInSlot;
                // A null slot hides the panel, the same call OnStateExit uses.
                ShowJobStatus(wc.m_showJobStatusInSlot ? workStation.m_slot : null);
            }
        }

        if (m_clearSelectionInFrames > 0)
        {
            // Pre-decrement: a value of 1 clears the selection on this tick, and a value of 3
            // clears it on the third tick.
            if (--m_clearSelectionInFrames == 0)
            {
                SetSelected(null);
            }
        }

        // When rotation is disallowed, HandleCameraRotation never runs, so its power key check is
        // skipped too. HandleInput runs only on ticks where no drag is held or just released.
        if (!AllowCameraRotation() || !HandleCameraRotation())
        {
            HandleInput();
        }

        WorkshopUI.m_workingOnPC.powerOnButton.SetOn(m_case && m_case.IsRunning());
    }

    private void ShowJobStatus(BenchSlot slot)
    {
        WorkshopUI.m_jobStatus.SetVisible(slot);
    }

    protected bool HandleCameraRotation()
    {
        if (PCBSInput.m_cameraPan.IsDown() || PCBSInput.m_cameraRotate.IsDown())
        {
            // Saved on press so the cursor can be put back there when the drag ends.
            m_lastMousePosition = InputModule.GetLocalCursorPos();
        }

        if (PCBSInput.m_cameraPan.IsHeld() || PCBSInput.m_cameraRotate.IsHeld())
        {
            InputModule.SetCursorVisible(false);
            OnCameraRotate();
            return true;
        }

        InputModule.SetCursorVisible(true);

        if (PCBSInput.m_cameraPan.IsUp() || PCBSInput.m_cameraRotate.IsUp())
        {
            // Returning true on the release tick keeps HandleInput from running on that tick.
            InputModule.SetLocalCursorPos(m_lastMousePosition);
            return true;
        }

        // Power button
        if (PCBSInput.m_power.IsDown())
        {
            PowerClicked();
        }

        return false;
    }

    protected virtual void OnCameraRotate()
    {
        SetSelected(null);
    }

    protected virtual bool AllowCameraRotation()
    {
        return true;
    }

    protected virtual void PowerClicked()
    {
        if (m_case)
        {
            Motherboard motherboard = m_case.GetMotherboard();

            if (motherboard)
            {
                // Toggles: a stopped computer is turned on, a running one off; with no motherboard
                // nothing happens.
                if (!motherboard.GetComputerRunning())
                {
                    motherboard.TurnOn();
                }
                else
                {
                    motherboard.TurnOff();
                }
            }
        }
    }

    protected virtual void HandleInput()
    {
    }

    public override void OnStateEnter()
    {
        RealIllumination.ShowKeyCategories(new string[] { "Default", "WalkOnly", "WorkingOnPC" });

        WorkshopController wc = WorkshopController.Get();
        if (wc)
        {
            CommonUI.MoveWorldInteractionPrompts(true);
            GameController.Get().SetCamera(m_camera);
            WorkshopUI.m_workingOnPC.gameObject.SetActive(true);
            m_lastPlayerPosition = wc.PlayerController.transform.position;
            // Parks the player at (0, -10, 0); the position saved above is restored in
            // OnStateExit.
            wc.PlayerController.transform.position = new Vector3(0, -10, 0);
        }

        // Update the camera settings if there is an orbit component
        if (m_case)
        {
            CameraOrbit co = m_camera.GetComponent<CameraOrbit>();
            if (co && co.enabled)
            {
                co.Configure(m_case);
            }

            m_case.UpdateGameStatus();

            WorkStation workStation = m_camera.GetComponentInParent<WorkStation>();

            if (wc)
            {
                ShowJobStatus(wc.m_showJobStatusInSlot ? workStation.m_slot : null);
            }
        }

        // Passes null when there is no case.
        RealIllumination.ShowComputer(m_case ? m_case.GetComponentInChildren<ComputerSim>() : null);
    }

    public override void OnStateExit()
    {
        WorkshopController wc = WorkshopController.Get();
        if (wc)
        {
            WorkshopUI.m_workingOnPC.gameObject.SetActive(false);
            wc.PlayerController.transform.position = m_lastPlayerPosition;
            wc.PlayerController.SetTeleported();
            WorkshopUI.m_jobStatus.SetVisible(null);
        }

        SetSelected(null);
    }

    protected virtual void SetToolTip(ISelectable selectable)
    {
        // The selectable must be a MonoBehaviour, because the result of the as-cast is
        // dereferenced directly.
        PartInstanceContainer pic = (selectable as MonoBehaviour).GetComponent<PartInstanceContainer>();
        ToolTips.SetComponent(ScriptLocalization.WorkingOnPC.Connect, pic);
    }

    protected virtual void SetSelected(ISelectable comp)
    {
        // A slot the current item cannot fill counts as no selection, and a cable is swapped for
        // its end, before comparing with the current selection.
        Slot s = comp as Slot;
        if (s && !s.CanFillWithCurrentItem())
        {
            comp = null;
        }

        CableInstance ci = comp as CableInstance;
        if (ci)
        {
            comp = ci.GetCableEnd();
        }

        // Reselecting the same object, including null again, changes nothing, so highlights and
        // tooltip stay as they are.
        if (m_selected == comp)
        {
            return;
        }

        // Without a case, old highlights, blockers and tooltips are not cleared before the new
        // selection is applied.
        if (m_case)
        {
            m_case.ShowBlocking(false);

            // Deselects every selectable under the workstation, not only the previous selection.
            foreach (ISelectable iS in m_workStation.GetComponentsInChildren<ISelectable>())
            {
                iS.SetSelected(false, true);
            }

            foreach(IBlocker b in m_workStation.GetComponentsInChildren<IBlocker>())
            {
                b.ShowBlocking(false);
            }
            
            ToolTips.Clear();
        }

        m_showingBlocking = m_showBlockingOnSelection;
        m_selected = comp;
        if (m_selected != null)
        {
            m_selected.SetSelected(true, m_showingBlocking);
            SetToolTip(m_selected);
        }
    }
}
