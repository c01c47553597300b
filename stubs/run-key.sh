#!/usr/bin/env bash
# Stand-in for a key that Windows always has: creates HKCU\Software\Microsoft\Windows\CurrentVersion\Run
# in Mono's registry of the current user, where a new machine lacks it, so that frmMain can open it for writing.
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"
