/*
 * Plain tree node filled by XMLReader: defaults to tag "NONE", no parent or content, and empty
 * children and attributes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class XMLNode
{
 public String tagName;
 public String content;
 public XMLNode parentNode;
 public ArrayList children;
 public Dictionary<String, String> attributes;

 public XMLNode() : base()
 {
  tagName = "NONE";
  parentNode = null;
  children = new ArrayList();
  attributes = new Dictionary<String, String>();
 }
}
