/*
 * Builds a StepThroughContainer from an XML file whose root element is stepthrough. Its menuitems
 * become a tree of MenuItemData, its regions become RegionItems holding InteractionItems, and its
 * descriptions become DescriptionItems. BuildStepThroughFromConfig stores the logger, the assembly
 * info and a fresh container in static members, then fills the container in three passes. Every
 * other method reads these statics, so it depends on them being set first. Every command created
 * is a ProxyCommand wrapping the caller's proxy action, and every menu and interaction item gets
 * the caller's enabled and visible handlers.
 */
namespace Toolbox.Core.Logic
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Text;
  using System.Windows.Media;
  using System.Xml;

  using Toolbox.Core.Helpers;
  using Toolbox.Core.Interfaces;
  using Toolbox.Core.Model;

  public static class StepthroughDockableFactory
  {
    private static StepThroughContainer _container;

    /// <summary>
    /// Command name given to the command of every region item, whose parameter is that item's
    /// description attribute.
    /// </summary>
    public static string ShowExplanationChapterCommand = "ShowExplanationChapter";

    /// <summary>
    /// Command name for a description's more link, with the link as its parameter.
    /// </summary>
    public static string ShowMoreCommand = "ShowMore";

    private static Logger Logger { get; set; }

    private static AssemblyInfo Info { get; set; }

    /// <summary>
    /// Returns null when toolbox is null, when the file cannot be read or parsed, or when an
    /// exception reaches this method. Each entry of models has the form "region,item", for example
    /// "Main,Save", and lets that item keep its XML background colour. Any non-null list, even an
    /// empty one, makes a named item in a named region drop its bgcolor unless an entry matches it.
    /// </summary>
    public static StepThroughContainer BuildStepThroughFromConfig(IToolboxInfo toolbox, string configPath, Action<object> proxyAction, Func<string, bool> isEnabledHandler, Func<string, bool> isVisibleHandler, List<string> models = null)
    {
      if (toolbox == null)
      {
        return null;
      }

      // These are set before loading because LoadConfigFile logs through them.
      Logger = toolbox.Logger;
      Info = toolbox.Info;

      var xmlConfig = LoadConfigFile(configPath);
      if (xmlConfig == null)
      {
        return null;
      }

      try
      {
        // Each call makes a new container, so a container returned by an earlier build is not
        // touched by later ones.
        _container = new StepThroughContainer()
        {
          ProxyAction = proxyAction,
          IsEnabledHandler = isEnabledHandler,
          IsVisibleHandler = isVisibleHandler
        };

        BuildMenuItems(xmlConfig);
        BuildRegionItems(xmlConfig, models);
        BuildDescriptionItems(xmlConfig);

        return _container;
      }
      catch (Exception ex)
      {
        Logger.Error("!! Exception at " + Info.GetCurrentMethod() + ": " + ex.Message + " !!");
        return null;
      }
    }

    private static XmlDocument LoadConfigFile(string configPath)
    {
      try
      {
        // The stream is closed also when LoadXml throws.
        using (var fStream = File.OpenRead(configPath))
        {
          var sRead = new StreamReader(fStream);
          var xConfig = new XmlDocument();
          // A missing file throws at OpenRead and invalid XML throws here; either way the catch
          // logs it and returns null.
          xConfig.LoadXml(sRead.ReadToEnd());

          return xConfig;
        }
      }
      catch (Exception ex)
      {
        Logger.Error("!! Exception at " + Info.GetCurrentMethod() + ": " + ex.Message + " !!");
        return null;
      }
    }

    private static void BuildMenuItems(XmlDocument xmlConfig)
    {
      _container.ClearMenuItems();

      // The path is relative to the document, so only menuitem elements directly under
      // stepthrough/menuitems become top-level entries.
      var menuNodes = xmlConfig.SelectNodes("stepthrough/menuitems/menuitem");
      if (menuNodes == null)
      {
        return;
      }

      foreach (XmlNode menuNode in menuNodes)
      {
        _container.MenuItems.Add(TraverseMenuNodes(menuNode));
      }
    }

    /// <summary>
    /// Builds the item from its attributes, then recurses into every child node, not only elements;
    /// a child without attributes, such as a comment, becomes a submenu entry that carries only the
    /// handlers.
    /// </summary>
    private static MenuItemData TraverseMenuNodes(XmlNode menuNode)
    {
      var menuData = ExtractMenuItem(menuNode);
      foreach (XmlNode childNode in menuNode.ChildNodes)
      {
        menuData.Items.Add(TraverseMenuNodes(childNode));
      }

      // This is written after the children are built, so the deepest entries are logged first.
      Logger.Debug($">>>>> {Info.GetCurrentMethod()} for {menuData.Header} and {menuData.Items.Count} submenus");
      return menuData;
    }

    private static void BuildRegionItems(XmlDocument xmlConfig, List<string> models = null)
    {
      _container.ClearRegionItems();

      var regionsNode = xmlConfig.SelectSingleNode("stepthrough/regions");
      // Without a regions element, the heights and StretchRegions keep whatever values the
      // container had.
      if (regionsNode == null)
      {
        return;
      }

      if (regionsNode.Attributes != null)
      {
        var minNodeAttribute = regionsNode.Attributes.GetNamedItem("minheight");
        if (minNodeAttribute != null)
        {
          _container.RegionMinHeight = minNodeAttribute.InnerText;
        }

        var maxNodeAttribute = regionsNode.Attributes.GetNamedItem("maxheight");
        if (maxNodeAttribute != null)
        {
          _container.RegionMaxHeight = maxNodeAttribute.InnerText;
        }
      }

      var regionNodes = xmlConfig.SelectNodes("stepthrough/regions/region");
      if (regionNodes == null)
      {
        return;
      }

      var sb = new StringBuilder();
      // Regions are numbered from 0 in document order, and StretchRegions lists the numbers of
      // those with stretch set, joined by commas. With stretch on the second and third of three
      // regions it becomes "1,2", and with none it is empty.
      int regionIndex = 0;
      foreach (XmlNode regionNode in regionNodes)
      {
        var regionItem = TraverseRegionNodes(regionNode, models);
        regionItem.ItemIndex = regionIndex++;
        if (regionItem.Stretch)
        {
          if (sb.Length > 0)
          {
            sb.Append(",");
          }

          sb.Append(regionItem.ItemIndex);
        }

        _container.RegionItems.Add(regionItem);
      }

      _container.StretchRegions = sb.ToString();
    }

    private static RegionItem TraverseRegionNodes(XmlNode regionNode, List<string> models = null)
    {
      var regionItem = new RegionItem();
      if (regionNode.Attributes != null)
      {
        var nameNode = regionNode.Attributes.GetNamedItem("name");
        if (nameNode != null)
        {
          regionItem.Name = nameNode.InnerText;
        }

        var borderNode = regionNode.Attributes.GetNamedItem("border");
        if (borderNode != null)
        {
          regionItem.Border = borderNode.InnerText;
        }

        var iconNode = regionNode.Attributes.GetNamedItem("background");
        if (iconNode != null && iconNode.InnerText != string.Empty)
        {
          try
          {
            // If the attribute holds a rooted path, Path.Combine returns it unchanged. A value
            // that does not form an absolute URI is logged at Debug and leaves ImageUri unset.
            regionItem.ImageUri = new Uri(Path.Combine(Info.AssemblyDirectory, iconNode.InnerText), UriKind.Absolute);
          }
          catch (Exception ex)
          {
            Logger.Debug("!! Exception at " + Info.GetCurrentMethod() + ": " + ex.Message + " !!");
          }
        }

        var stretchNode = regionNode.Attributes.GetNamedItem("stretch");
        if (stretchNode != null)
        {
          bool stretch;
          // bool.TryParse accepts "true" or "false" in any letter case; any other text gives
          // false.
          bool.TryParse(stretchNode.InnerText, out stretch);
          regionItem.Stretch = stretch;
        }

        var orientationNode = regionNode.Attributes.GetNamedItem("orientation");
        if (orientationNode != null && !string.IsNullOrEmpty(orientationNode.InnerText))
        {
          regionItem.Orientation = orientationNode.InnerText;
        }
        else
        {
          regionItem.Orientation = "Vertical";
        }
      }

      // Item indices restart at 0 for each region and count only element children.
      var itemIndex = 0;
      foreach (XmlNode itemNode in regionNode.ChildNodes)
      {
        // A child node that is no element, such as a comment, is no item.
        if (itemNode.NodeType != XmlNodeType.Element) continue;
        var regionNameNode = regionNode.Attributes.GetNamedItem("name");
        var itemNameNode = itemNode.Attributes.GetNamedItem("name");
        bool onlykeepmodelColors = true;

        bool hasmodel = false;
        // hasmodel turns on whenever a models list is given and both the region and the item carry
        // a name, even if no entry matches.
        if (models != null && regionNameNode != null && itemNameNode != null)
        {
          hasmodel = true;
          foreach (string model in models)
          {
            try
            {
              // Compares the first two comma-separated parts exactly: "Main,Save" matches region
              // "Main" with item "Save", and the first match ends the search.
              if (model.Split(',')[0] == regionNameNode.InnerText && model.Split(',')[1] == itemNameNode.InnerText)
              {
                onlykeepmodelColors = false;
                break;
              }
            }
            catch (Exception)
            {
              // An entry with no comma has no second part; the exception only skips that entry,
              // and since any match would already have left the loop, the flag stays true.
              onlykeepmodelColors = true;
            }
          }
        }

        // When hasmodel is set, ExtractInteractionItem applies bgcolor only if this flag is false,
        // that is, only for items matched by a models entry.
        var interactionItem = ExtractInteractionItem(itemNode, hasmodel, onlykeepmodelColors, true);
        interactionItem.ItemIndex = itemIndex++;
        regionItem.InteractionItems.Add(interactionItem);
      }

      return regionItem;
    }

    private static void BuildDescriptionItems(XmlDocument xmlConfig)
    {
      _container.ClearDescriptionItems();

      var descriptionsNode = xmlConfig.SelectSingleNode("stepthrough/descriptions");
      if (descriptionsNode == null)
      {
        return;
      }

      var descriptionShowModeNode = descriptionsNode.Attributes?.GetNamedItem("mode");
      if (descriptionShowModeNode != null)
      {
        _container.DescriptionShowMode = descriptionShowModeNode.InnerText;
      }

      var descriptionNodes = xmlConfig.SelectNodes("stepthrough/descriptions/description");
      if (descriptionNodes == null)
      {
        return;
      }

      foreach (XmlNode descriptionNode in descriptionNodes)
      {
        _container.DescriptionItems.Add(TraverseDescriptionNodes(descriptionNode));
      }
    }

    private static DescriptionItem TraverseDescriptionNodes(XmlNode descriptionNode)
    {
      var descriptionItem = new DescriptionItem();

      if (descriptionNode.Attributes != null)
      {
        var headerNode = descriptionNode.Attributes.GetNamedItem("header");
        if (headerNode != null)
        {
          descriptionItem.Header = headerNode.InnerText;
        }

        var menuHeaderNode = descriptionNode.Attributes.GetNamedItem("name");
        if (menuHeaderNode != null)
        {
          descriptionItem.Tag = menuHeaderNode.InnerText;
        }
      }

      // Children are dispatched by local name; other names, including comments and text nodes, are
      // ignored.
      foreach (XmlNode itemNode in descriptionNode.ChildNodes)
      {
        string txt;
        switch (itemNode.LocalName)
        {
          case "text":
            // OuterXml keeps the enclosing text element and any markup inside it. Line breaks and
            // tabs are removed rather than replaced by spaces, so "<text>a\n\tb</text>" becomes
            // "<text>ab</text>". A later text element overwrites an earlier one.
            txt = itemNode.OuterXml;
            txt = txt.Replace("\r", "");
            txt = txt.Replace("\n", "");
            txt = txt.Replace("\t", "");
            descriptionItem.Text = txt;
            break;
          case "more":
            descriptionItem.MoreUrl = itemNode.InnerText;
            if (itemNode.Attributes == null)
            {
              break;
            }

            // Only the exact value "true" makes the URL relative to the assembly directory; an
            // empty relative URL then becomes the directory itself and so still gets a command.
            var relativeNode = itemNode.Attributes.GetNamedItem("relative");
            if (relativeNode != null && relativeNode.InnerText == "true")
            {
              descriptionItem.MoreUrl = Path.Combine(Info.AssemblyDirectory, descriptionItem.MoreUrl);
            }

            if (descriptionItem.MoreUrl != string.Empty)
            {
              descriptionItem.MoreCommand = new ProxyCommand(_container.ProxyAction)
              {
                CommandString = ShowMoreCommand,
                CommandParam = descriptionItem.MoreUrl
              };
            }

            break;
          case "button":
            // Buttons here keep their XML colours and take their command from the command
            // attribute, not the explanation-chapter command used for region items.
            descriptionItem.InteractionItems.Add(ExtractInteractionItem(itemNode, false, true, false));
            break;
        }
      }

      return descriptionItem;
    }

    private static MenuItemData ExtractMenuItem(XmlNode menuNode)
    {
      var result = new MenuItemData { IsEnabledHandler = _container.IsEnabledHandler, IsVisibleHandler = _container.IsVisibleHandler };

      try
      {
        // Without attributes, the item has only its handlers set. If an exception occurs partway,
        // the fields read so far are kept and the exception is logged at Error.
        if (menuNode.Attributes == null)
        {
          return result;
        }

        var iconNode = menuNode.Attributes.GetNamedItem("icon");
        if (iconNode != null)
        {
          try
          {
            // A path that cannot form an absolute URI is logged at Debug only, and the remaining
            // attributes are still read.
            result.ImageUri = new Uri(Path.Combine(Info.AssemblyDirectory, iconNode.InnerText), UriKind.Absolute);
          }
          catch (Exception ex)
          {
            Logger.Debug("!! Exception at " + Info.GetCurrentMethod() + ": " + ex.Message + " !!");
          }
        }

        var tooltipNode = menuNode.Attributes.GetNamedItem("tooltip");
        if (tooltipNode != null)
        {
          result.ToolTip = tooltipNode.InnerText;
        }

        var menuheaderNode = menuNode.Attributes.GetNamedItem("header");
        if (menuheaderNode != null)
        {
          result.Header = menuheaderNode.InnerText;
        }

        var commandNode = menuNode.Attributes.GetNamedItem("command");
        var parameterNode = menuNode.Attributes.GetNamedItem("parameter");
        // A command is created only for a non-empty command attribute; parameter is optional, and
        // null is passed when it is absent.
        if (commandNode != null && commandNode.InnerText != string.Empty)
        {
          result.CommandString = commandNode.InnerText;
          result.Command = new ProxyCommand(_container.ProxyAction) { CommandString = commandNode.InnerText, CommandParam = parameterNode != null ? parameterNode.InnerText : null };
        }
      }
      catch (Exception ex)
      {
        Logger.Error("!! Exception at " + Info.GetCurrentMethod() + ": " + ex.Message + " !!");
      }

      return result;
    }

    /// <summary>
    /// Method will scan the interaction node attribute sets and create an instance of Interaction Item.
    /// </summary>
    /// <param name="itemNode">XML interaction node</param>
    /// <param name="hasmodel">Flag confirming there are model entries to interpret</param>
    /// <param name="color">Flag instructing to use XML colors</param>
    /// <param name="openDescriptionItem">Flag instructing to to extract interaction item in explanatory mode</param>
    /// <returns>New interaction item instance</returns>
    private static InteractionItem ExtractInteractionItem(XmlNode itemNode, bool hasmodel = false, bool color = true, bool openDescriptionItem = false)
    {
      var result = new InteractionItem { IsEnabledHandler = _container.IsEnabledHandler, IsVisibleHandler = _container.IsVisibleHandler };

      try
      {
        if (itemNode.Attributes == null)
        {
          return result;
        }

        // A node with attributes starts as a Button; a type attribute replaces that only when
        // Enum.TryParse accepts it, which matches member names with case.
        result.ItemType = InteractionItem.ItemTypes.Button;

        var typeNode = itemNode.Attributes.GetNamedItem("type");
        if (typeNode != null && Enum.TryParse(typeNode.InnerText, out InteractionItem.ItemTypes itemType))
        {
          result.ItemType = itemType;
        }

        var contentNode = itemNode.Attributes.GetNamedItem("content");
        if (contentNode != null)
        {
          result.Content = contentNode.InnerText;
        }

        var bgcNode = itemNode.Attributes.GetNamedItem("bgcolor");
        if (bgcNode != null && !hasmodel)
        {
          // ColorConverter throws on text that is not a colour. The outer catch then logs it and
          // returns the item without the attributes read after this point.
          var bgc = ColorConverter.ConvertFromString(bgcNode.InnerText);
          if (bgc != null)
          {
            result.Background = new SolidColorBrush((Color)bgc);
          }
        }
        else if (bgcNode != null)
        {
          if (hasmodel && !color)
          {
            var bgc = ColorConverter.ConvertFromString(bgcNode.InnerText);
            if (bgc != null)
            {
              result.Background = new SolidColorBrush((Color)bgc);
            }
          }
        }

        var fgcNode = itemNode.Attributes.GetNamedItem("fgcolor");
        if (fgcNode != null)
        {
          var fgc = ColorConverter.ConvertFromString(fgcNode.InnerText);
          if (fgc != null)
          {
            result.Foreground = new SolidColorBrush((Color)fgc);
          }
        }

        var parameterNode = itemNode.Attributes.GetNamedItem("parameter");
        // In explanatory mode the command is always ShowExplanationChapterCommand, and the
        // parameter comes from the description attribute instead of the parameter attribute.
        if (openDescriptionItem)
        {
          result.CommandString = ShowExplanationChapterCommand;
          parameterNode = itemNode.Attributes.GetNamedItem("description");
        }
        else
        {
          var commandNode = itemNode.Attributes.GetNamedItem("command");
          if (commandNode != null)
          {
            result.CommandString = commandNode.InnerText;
          }
        }

        result.CommandParam = parameterNode != null ? parameterNode.InnerText : null;
        // A command attribute set to an empty string leaves the item without a Command, though
        // CommandString and CommandParam are still set.
        if (result.CommandString != string.Empty)
        {
          result.Command = new ProxyCommand(_container.ProxyAction) { CommandString = result.CommandString, CommandParam = parameterNode != null ? parameterNode.InnerText : null };
        }

        var iconNode = itemNode.Attributes.GetNamedItem("background");
        if (iconNode != null)
        {
          try
          {
            result.ImageUri = new Uri(Path.Combine(Info.AssemblyDirectory, iconNode.InnerText), UriKind.Absolute);
          }
          catch (Exception ex)
          {
            Logger.Debug("!! Exception at " + Info.GetCurrentMethod() + ": " + ex.Message + " !!");
          }
        }
      }
      catch (Exception ex)
      {
        Logger.Error("!! Exception at " + Info.GetCurrentMethod() + ": " + ex.Message + " !!");
      }

      return result;
    }
  }
}
