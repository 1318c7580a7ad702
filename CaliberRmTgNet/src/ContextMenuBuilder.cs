/*
 * Builds a requirement pane's context menu from a flat list of action items created once in the
 * constructor, so project names, baselines and filter options are read only then, not on each
 * build. Items refer to their parent group by id. BuildMenu resolves those ids to menu item
 * collections while it walks the list in order, so a group must be added before its children. A
 * group either becomes an expandable submenu or merges its children into its parent's collection.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using CaliberRmTgNet;

internal class ContextMenuBuilder
{
	/// <summary>
	/// Ordered list of groups and commands; its order is the menu order.
	/// </summary>
	private System.Collections.ArrayList m_Items;

	public ContextMenuBuilder(RequirementPane Pane)
	{
		m_Items=new System.Collections.ArrayList();
		this.CreateCommands(Pane);
	}

	public void BuildMenu(
	System.Windows.Forms.ContextMenu menu, 
	CommandContext context, 
	System.EventHandler clickHandler)
	{
		// groupMenus maps each group id seen so far to the collection its children go into, and it
		// starts empty on each build.
		menu.MenuItems.Clear();
		System.Collections.Hashtable groupMenus=new System.Collections.Hashtable();
		foreach (IActionItem item in m_Items)
		{
			// Items that do not apply are left out, and the children of a skipped group find no
			// entry for its id and land at the top level.
			if (!item.IsApplicable(context)) 
			{
			}
			else if (item is ISeparableItem) // a group?
			{
				ISeparableItem group=item as ISeparableItem;
				if (group.IsSeparateItem(context))
				{
					System.Windows.Forms.MenuItem groupItem=new CommandGroupMenuItem(group); // group is also a menu entry, expandable
					groupMenus[group.Id]=groupItem.MenuItems;
					this.AddMenuItem(menu, groupItem, context, item, groupMenus);
				}
				else if (null!=group.GroupId)
					groupMenus[group.Id]=(groupMenus[group.GroupId]);
				else
					groupMenus[group.Id]=(menu.MenuItems);
			}
			else if (item is IExecutableAction) // a command?
			{
				IExecutableAction command=item as IExecutableAction;
				Logger.GetInstance().Debug(this, "checking cmd="+command.Name);
				System.Windows.Forms.MenuItem commandItem=new CommandMenuItem(command, clickHandler);
				// Commands are always listed but greyed out when CanApply returns false for this
				// context.
				commandItem.Enabled=(command.CanApply(context));
				this.AddMenuItem(menu, commandItem, context, item, groupMenus);
			}
		}
	}

	// fill menu items with commands, set check mark state
	private void AddMenuItem(System.Windows.Forms.ContextMenu menu, System.Windows.Forms.MenuItem menuItem, CommandContext context, IActionItem item, System.Collections.Hashtable groupMenus)
	{
		// Items that are also conditions show a check mark when IsOn is true for the context.
		if (item is IContextCondition)
			menuItem.Checked=(item as IContextCondition).IsOn(context);
		System.Windows.Forms.Menu.MenuItemCollection parentItems=null;
		// An item with no group id, or whose group has no collection yet, is added to the
		// top-level menu.
		if (item.GroupId!=null)
			parentItems=(System.Windows.Forms.Menu.MenuItemCollection)groupMenus[item.GroupId];
		if (parentItems==null)
			parentItems=(menu.MenuItems);
		parentItems.Add(menuItem);
	}

	private void CreateCommands(RequirementPane pane)
	{
		m_Items.Add(
			new LinkElementsToRequirementCommand(
			StringResources.Instance().GetString("create_trace_command_title"),
			pane ));
		m_Items.Add(
			new CreateUseCaseDiagramCommand(
			StringResources.Instance().GetString("create_use_case_diagram_command_title"),
			pane ));
		m_Items.Add(
			new RequirementExportCommand(
			StringResources.Instance().GetString("open_in_caliberrm_command_title"),
			pane ));
		m_Items.Add(
			new RemoveRequirementCommand(
			StringResources.Instance().GetString("remove_trace_command_title"),
			pane ));
		m_Items.Add(
			new OpenDiagramCommand(
			StringResources.Instance().GetString("open_diagram_command_title"),
			pane ));
		m_Items.Add(
			new CreateReqOnServerCommand(
			StringResources.Instance().GetString("create_req_on_server_command_title"),
			pane ));
		m_Items.Add(
			new ShowLinkedElementsCommand(
			StringResources.Instance().GetString("show_linked_elems_command_title"),
			pane ));
		m_Items.Add(
			new SelectInReqTreeCommand(
			StringResources.Instance().GetString("select_in_req_tree_command_title"),
			pane ));
		m_Items.Add(
			new GenerateReportCommand(
			StringResources.Instance().GetString("generate_report"),
			pane ));
		m_Items.Add(
			new ShowReqIdsCommand(
			StringResources.Instance().GetString("show_req_ids_command_title"),
			pane ));

		// Project and filter groups go between the fixed commands and the refresh command, which
		// fixes their place in the menu.
		this.AddProjectCommands(pane);
		this.AddFilterCommands(pane);
		m_Items.Add(
			new RefreshReqsCommand(
			StringResources.Instance().GetString("refresh_reqs_command_title"),
			pane ));
	}

	private void AddProjectCommands(RequirementPane pane)
	{
		// project and baseline selection branch
		string groupId="CaliberProjectGroup";
		m_Items.Add(
			new ProjectsGroupHeader(
			groupId,
			StringResources.Instance().GetString("project_and_baseline_group_title") ));

		// generate project entries and attach group id

		string[] projects=CaliberClient.GetInstance().GetProjectNames();
		foreach (string project in projects)
		{
			// The project name doubles as its group id and each baseline command points to it, so
			// group ids must be unique across projects and filters.
			string projectGroupId=project;

			ISeparableItem projectGroup=new ProjectGroup(
				projectGroupId,
				project,
				project );
			projectGroup.GroupId=(groupId);
			m_Items.Add(projectGroup);

			string[] baselines=CaliberClient.GetInstance().GetBaselineNames(project);
			foreach (string baseline in baselines)
			{
				IExecutableAction command=new SelectProjectCommand(
					baseline,
					pane,
					project,
					baseline );
				command.GroupId=(projectGroupId);
				m_Items.Add(command);
			}
		}
	}

	private void AddFilterCommands(RequirementPane pane)
	{
		string groupId="FiltersGroup";
		m_Items.Add(
			new FiltersGroupHeader(
			groupId,
			StringResources.Instance().GetString("filters_group_title") ));

		IExecutableAction allOffCommand=new AllFiltersOffCommand(
			StringResources.Instance().GetString("all_filters_off_title"),
			pane );
		allOffCommand.GroupId=(groupId);
		m_Items.Add(allOffCommand);

		string[] filterIds=FilterRegistry.GetInstance().GetFilterIds();
		foreach (string filterId in filterIds)
		{
			string filterTitle=FilterRegistry.GetInstance().GetFilterTitle(filterId);

			string filterGroupId=filterId;
			FilterGroup filterGroup=new FilterGroup(
				filterGroupId,
				filterTitle,
				pane,
				filterId );
			filterGroup.GroupId=(groupId);
			m_Items.Add(filterGroup);

			// Each filter's submenu starts with its own off command, titled with the
			// all-filters-off string, followed by one command per option carrying that option's
			// value.
			IExecutableAction offCommand=new FilterOffCommand(
				StringResources.Instance().GetString("all_filters_off_title"),
				pane,
				filterId );
			offCommand.GroupId=(filterGroupId);
			m_Items.Add(offCommand);

			SelectOption[] options=FilterRegistry.GetInstance().GetFilterOptions(filterId);
			foreach (SelectOption option in options)
			{
				IExecutableAction optionCommand=new FilterOptionCommand(
					option.GetName(),
					pane,
					filterId,
					option.GetValue() );
				optionCommand.GroupId=(filterGroupId);
				m_Items.Add(optionCommand);
			}
		}
	}
}
